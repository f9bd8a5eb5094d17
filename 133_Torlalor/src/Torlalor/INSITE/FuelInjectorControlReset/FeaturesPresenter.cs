/*
 * Connects the feature's view and model. The one-argument constructor subscribes to the view's
 * init, model, load and unload events, and the handlers fill the page with localized strings and
 * run the reset. Init provides the string provider, error display and tool level. SetModel
 * provides the model. LoadUIPage reads the string provider, and OnResetFeature calls the model, so
 * both depend on those earlier handlers. OnResetFeature asks for confirmation, runs the model's
 * operation and turns its integer result into a status message. Unload removes the subscriptions
 * made on both the model and the view.
 */
using System;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.MessageLogger;
using ADDINFACTORYAPILib;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Torlalor.INSITE.FuelInjectorControlReset
{
	/// <summary>
	/// Presenter for this feature page
	/// </summary>
    public class FeaturesPresenter : IFeaturesPresenter
    {
        #region Fields
        /// <summary>
        /// Set only by the one-argument constructor; with the parameterless constructor it stays
        /// null and Init does nothing.
        /// </summary>
        private IFeaturesView _featureView;
        private IFeaturesModel _featureModel;
        private ILocalizedStringProvider _stringProvider;
        private IErrorDisplay _errorDisplay;
        /// <summary>
        /// Stays empty until Init reads the kernel's tool level; while it is empty the Basic check
        /// in LoadUIPage is false, so the page stays enabled.
        /// </summary>
        private string _toolSecurityLevel = string.Empty;
        private object _lockObject = new object();
        public IAddInFactory addInFactory = null;
        #endregion Fields

        #region Constructor
		/// <summary>
		/// Constructor without the parmaters
		/// </summary>
        public FeaturesPresenter()
        {
        }

		/// <summary>
		/// Constructor with the featureview as the parameter
		/// </summary>
		/// <param name="featureView">Featureview interface</param>
        public FeaturesPresenter(IFeaturesView featureView)
        {
            // Subscribes to the view's four events so the view drives this presenter; Unload
            // removes these same four handlers.
            _featureView = featureView;
            _featureView.OnLoadUIPage += LoadUIPage;
            _featureView.OnUnload += Unload;
            _featureView.SetModel += SetModel;
            _featureView.OnInit += Init;
        }
        #endregion

        #region Methods

		/// <summary>
		/// Linking the featuremodel and presenter
		/// </summary>
		/// <param name="featureModel">FeatureModel interface</param>
        public void SetModel(IFeaturesModel featureModel)
        {
            // A null model is ignored, which leaves any earlier model and its subscriptions in
            // place.
            if (featureModel != null)
            {
                _featureModel = featureModel;

				// Subscribe the event error handlers
                _featureModel.ErrorOccurred += FeatureModel_ErrorOccurred;
                // Both model subscriptions are removed again in Unload, so Unload needs a model to
                // have been set here first.
                _featureModel.ErrorOccurredInOperation += FeatureModel_ErrorOccurredInOperation;
            }
        }
        
		/// <summary>
		/// Method to load the UI
		/// </summary>
		public void LoadUIPage()
        {
            // Any exception is logged and ends the method, so later texts stay unset; the Basic
            // check still runs.
            try
            {
				// The modal OK box blocks until the user closes it, so the page texts below are
				// set only after that.
				DialogResult msgResult = MessageBox.Show(_stringProvider.GetLocalizedString(FuelInjectorControlResetString.Message1042), _stringProvider.GetLocalizedString(FuelInjectorControlResetString.Title), MessageBoxButtons.OK);
				
                string title = string.Empty;
                title = _stringProvider.GetLocalizedString(FuelInjectorControlResetString.Title);
                _featureView.SetTitle(title);

                string subTitle = string.Empty;
                subTitle = _stringProvider.GetLocalizedString(FuelInjectorControlResetString.Subtitle);
                _featureView.SetSubtitle(subTitle);

                string statusAreaTitle = string.Empty;
                statusAreaTitle = _stringProvider.GetLocalizedString(FuelInjectorControlResetString.StatusAreaTitle);
                _featureView.SetStatusTitle(statusAreaTitle);

                string buttonHelpText = string.Empty;
                string buttonResetText = string.Empty;
                buttonHelpText = _stringProvider.GetLocalizedString(FuelInjectorControlResetString.HelpButtonText);
                buttonResetText = _stringProvider.GetLocalizedString(FuelInjectorControlResetString.ResetButtonText);
                _featureView.SetButtonText(buttonHelpText, buttonResetText);

                string instructionHeader = string.Empty;
                instructionHeader = _stringProvider.GetLocalizedString(FuelInjectorControlResetString.InstructionBoxTitle);
                // Sets the instructions box header and the caption of its show button in one call.
                _featureView.SetGroupBoxHeader(_stringProvider.GetLocalizedString(FuelInjectorControlResetString.InstructionBoxTitle), 
                                               _stringProvider.GetLocalizedString(FuelInjectorControlResetString.ShowButtonText));
                
                string instructionText = string.Empty;
                instructionText = _stringProvider.GetLocalizedString(FuelInjectorControlResetString.Instructions);
                _featureView.SetInstructionsText(instructionText);
                
                // string.Equals is ordinal, so only the exact string Basic disables the start
                // button; any other level leaves it enabled.
                if (_toolSecurityLevel.Equals("Basic"))
                {
                    _featureView.DisableUI();
                }
            }
            catch (Exception ex)
            {
                ApplicationMessageLogger.MessageLogger.LogMessage(MessageType.Error, "FeaturesPresenter::LoadUIPage() Exception is : " + ex.Message);
                if (_toolSecurityLevel.Equals("Basic"))
                {
                    _featureView.DisableUI();
                }
            }
        }

		/// <summary>
		/// Method to initialize the application string provider
		/// </summary>
		/// <param name="regKeyPath">Registry string</param>
		/// <param name="errorDisplayValue">Feature view error display</param>
		/// <param name="kernel">Insite application object</param>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            // The string provider is keyed by the registry path and the view's type GUID, the same
            // pair the view uses, so both read the same strings.
            if (_featureView != null)
            {
                _stringProvider = Torlalor.INSITE.CNL.Factory.Factory.CreateInstance<ILocalizedStringProvider>();
                _stringProvider.Initialize(regKeyPath, _featureView.GetType().GUID);
                // Stored for FeatureModel_ErrorOccurred, which forwards model errors to it.
                _errorDisplay = (IErrorDisplay)errorDisplayValue;
                _toolSecurityLevel = GetToolSecurityLevel(kernel);
            }
        }

		/// <summary>
		/// Onclick event for the startbutton
		/// </summary>
		public void OnResetFeature()
        {
            try
            {
				// Nothing runs unless the user answers Yes; answering No only closes the box.
				DialogResult dialogResult = MessageBox.Show(_stringProvider.GetLocalizedString(FuelInjectorControlResetString.Popup), _stringProvider.GetLocalizedString(FuelInjectorControlResetString.Title), MessageBoxButtons.YesNo);
				if (DialogResult.Yes == dialogResult)
				{
					int executeResult = 0;
					// With the shown FeaturesModel, a result of 65533 is the initial value kept
					// when the data service call throws, so that case appends the Message1030
					// text; any result other than 0 or 65533 leaves the status area unchanged.
					executeResult = this._featureModel.ExecuteOperation();
					if (executeResult == 0)
					{
						// After a zero result the status text is appended first, then the view
						// asks the connection worker to show its key message.
						this._featureView.UpdateStatusArea(_stringProvider.GetLocalizedString(FuelInjectorControlResetString.Message1029));
						this._featureView.ShowKeyOffMessage();
					}
					else if (executeResult == 65533)
					{
						this._featureView.UpdateStatusArea(_stringProvider.GetLocalizedString(FuelInjectorControlResetString.Message1030));
					}
				}
            }
			catch (Exception ex)
			{
				// Exceptions, for example from a model or string provider that was never set, are
				// logged and not rethrown.
				ApplicationMessageLogger.MessageLogger.LogMessage(MessageType.Error, "FeaturesPresenter::OnResetFeature() Exception is : " + ex.Message);
			}
        }
		/// <summary>
		/// Removing the subscription of event handlers
		/// </summary>
        public void Unload()
        {
            // A new delegate over the same method and target compares equal to the one added in
            // SetModel, so this removes that subscription.
            this._featureModel.ErrorOccurred -= new EventHandler<ErrorOccurredEventArgs>(this.FeatureModel_ErrorOccurred);
            this._featureModel.ErrorOccurredInOperation -= new EventHandler<RunOperationEventArgs>(this.FeatureModel_ErrorOccurredInOperation);
            _featureView.OnLoadUIPage -= LoadUIPage;
            _featureView.OnUnload -= Unload;
            _featureView.SetModel -= SetModel;
            _featureView.OnInit -= Init;
        }
        #endregion

        /// <summary>
        /// Error handler for the feature model functions
        /// </summary>
        /// <param name="sender">The model object</param>
        /// <param name="e">>The error event args</param>
        void FeatureModel_ErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
				// Passes the model's error unchanged to the error display stored in Init.
				_errorDisplay.DisplayError(e.Error);
        }
        /// <summary>
        /// Error handler for error occured during sendoperation call
        /// </summary>
        /// <param name="sender">The model object</param>
        /// <param name="e">RunOperationEventargs</param>
        void FeatureModel_ErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {

            switch (e.Error)
            {
                case RunOperationEventError.None:
                    break;
                default:
                    break;
            }
                return;
        }

		#region HelperMethod
        /// <summary>
        /// To get the Tool Security Level
        /// </summary>
        /// <returns></returns>
        private string GetToolSecurityLevel(object kernel)
        {            
            string toolSecurityLevel = "Basic"; // Always disabled the screen if the Tool Level Name is not found.
            try
            {
                // If the kernel does not implement IToolLevelRegistration the cast throws; that
                // exception or a failing call is swallowed and the Basic default is returned.
                ToolSecurityServicesAPILib.IToolLevelRegistration toolLevelRegistrationObj = (ToolSecurityServicesAPILib.IToolLevelRegistration)kernel;
                toolSecurityLevel = toolLevelRegistrationObj.GetCurrentToolLevel();                
            }
            catch (Exception)
            {
            }
            return toolSecurityLevel;
        }
		#endregion
	}

}
