using System;
using System.Windows.Forms;

using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.Kernel.Api;
using Torlalor.INSITE.MessageLogger;
using Torlalor.Insite.AFTSCRMaintenance.Properties;
using ECMSERVICESAPILib;
using System.Runtime.CompilerServices;
using Torlalor.JALNOTEC.AFTSCRMaintenance;

namespace Torlalor.INSITE.AFTSCRMaintenance
{
    // In the one library, the global namespace Resources (150's) would hide the feature's resources.
    using Resources = Torlalor.Insite.AFTSCRMaintenance.Properties.Resources;

    /// <summary>
    /// Class that represents a Presenter-First(MVP) implementation of the
    /// SCRLevelMaintenance feature. 
    /// </summary>
    /// <version>1.0.0</version>
    public class FeaturePresenter : IFeaturePresenter
    {
        #region Feilds
        /// <summary>
        /// Feature view object
        /// </summary>
        private IFeatureView featureView;

        /// <summary>
        /// Feature model object
        /// </summary>
        private IFeatureModel featureModel;

        //Holds the Localized String Provider to retrieve localized messages
        private ILocalizedStringProvider localizedStrings;

        //Kernel services to access the INSITE Kernel.
        private object kernelService;

        //Error Display to display error messages.
        private IErrorDisplay errorDisplay;

        //INSITE object to write messages to the log window.
        private object logMgr;

        /// <summary>
        /// The status the ECM reported at the last reset's check.
        /// </summary>
        private FeatureStatus currentstatus;
        #endregion

        /// <summary>
        /// Gets the currentstatus.
        /// </summary>
        /// <version>1.0.0</version>
        /// <value>The currentstatus.</value>
        public FeatureStatus Currentstatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return currentstatus;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                currentstatus = value;
            }
        }

        #region Constructors
        /// <summary>
        ///  Initializes a new instance of the <see cref="FeaturePresenter"/> class.
        /// </summary>
        /// <version>1.0.0</version>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FeaturePresenter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FeaturePresenter"/> class.
        /// </summary>
        /// <param name="featureView">The feature view.</param>
        /// <version>1.0.0</version>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FeaturePresenter(IFeatureView featureView)
        {
            // The parameterless constructor leaves featureView null, but LoadUIPage and
            // ResetButtonChangedEvent both need it set.
            this.featureView = featureView;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the model.
        /// </summary>
        /// <param name="featureModel">The feature model.</param>
        /// <version>1.0.0</version>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetModel(IFeatureModel featureModel)
        {
            //If model is not null then attach the event handler connection to the model.
            if (featureModel != null)
            {
                // A null model is ignored and any earlier model stays in place.
                this.featureModel = featureModel;
                // Unsubscribing before subscribing means calling SetModel again with the same
                // model does not attach the handler twice.
                this.featureModel.ErrorOccurred -= new EventHandler<ErrorOccurredEventArgs>(this.ErrorOccurred);
                this.featureModel.ErrorOccurred += new EventHandler<ErrorOccurredEventArgs>(this.ErrorOccurred);
                // Same remove-then-add for operation errors, which go to the log rather than to
                // the error dialog.
                this.featureModel.ErrorOccurredInOperation -= new EventHandler<RunOperationEventArgs>(this.ErrorOccurredInEngineOperation);
                this.featureModel.ErrorOccurredInOperation += new EventHandler<RunOperationEventArgs>(this.ErrorOccurredInEngineOperation);
            }
        }

        /// <summary>
        /// Loads the UI page.
        /// </summary>
        /// <version>1.0.0</version>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadUIPage()
        {
            // check whether it is kernel connection.
            dynamic connection = kernelService;
            // On a kernel connection both actions stay disabled. Every other connection type is
            // treated as a live controller connection.
            if (connection.ConnectionType == ConnectionTypesEnum.KERNEL_CONNECTION)
            {
                // disable AFT SCR reset, font in gray color
                this.featureView.ShowKernelConnectionViewState();

                // keep reset button and SCR check whether active
                this.featureView.PerformInducementCheckEnabled = false;
                this.featureView.PerformResetEnabled = false;
            }
            else
            {
                this.featureView.ShowConnectedViewState();
                // The inducement check stays off until ResetButtonChangedEvent enables it for an
                // option that supports it.
                this.featureView.PerformInducementCheckEnabled = false;
                this.featureView.PerformResetEnabled = true;
                ((INSITESecurity)KernelInitializer.Kernel.GetManagedObject(ECM.KERNEL_SERVICES_ARGS, "INSITESecurity")).SecurityType = 3;
                // Applies the state for the option already selected in the combo box. The model
                // must be set before this branch runs, because ShowKeyOffMessage is called on it.
                ResetButtonChangedEvent();
                //show keyoff message
                featureModel.ShowKeyOffMessage();
            }
        }

        /// <summary>
        /// Resets the button changed event.
        /// </summary>
        /// <version>1.0.0</version>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetButtonChangedEvent()
        {
            //Retrieve the replacement option string and set the enum.
            ReplacementType replacementOption = GetSCRLevelFileReplacementType(this.featureView.CfgReplacementOptionsComboBox);
            // None, from an unmatched option, leaves the reset button text as it was.
            switch (replacementOption)
            {
                // The full reset does not support the inducement check, so it is disabled.
                case ReplacementType.ReplaceAll:
                    this.featureView.PerformResetText = Resources.ResourceManager.GetString("sf_resetbutton_text_sysreset", Resources.Culture);
                    this.featureView.InducementChecked = false;
                    this.featureView.PerformInducementCheckEnabled = false;
                    break;
                case ReplacementType.ReplaceNeverAttained:
                    this.featureView.PerformResetText = Resources.ResourceManager.GetString("sf_resetbutton_text_reset", Resources.Culture);
                    this.featureView.InducementChecked = false;
                    this.featureView.PerformInducementCheckEnabled = true;
                    break;
                case ReplacementType.ReplaceGenericName:
                    this.featureView.InducementChecked = false;
                    this.featureView.PerformResetText = Resources.ResourceManager.GetString("sf_resetbutton_text_reset", Resources.Culture);
                    this.featureView.PerformInducementCheckEnabled = true;
                    break;
                default:
                    this.featureView.InducementChecked = false;
                    this.featureView.PerformInducementCheckEnabled = false;
                    break;
            }
            // Runs for every option, including None.
            this.featureView.AllowUserEdits(true);
        }

        /// <summary>
        /// Performs the reset for the replacement option the user chose (the view's
        /// ResetButtonClickedEvent), shows whether the ECM took it and, when the inducement check
        /// is chosen, the feature's status the ECM reports; then the key off message if the
        /// feature needs it.
        /// </summary>
        /// <param name="replacementOption">The replacement option string.</param>
        public void ResetButtonClicked(string replacementOption)
        {
            this.featureView.AllowUserEdits(false);
            int result = featureModel.PerformReset(GetSCRLevelFileReplacementType(replacementOption));
            string status = result == (int)ModuleCommandMessageReturnCodes.kMessageDelivered
                ? Resources.ResourceManager.GetString("sf_status_reset_sent", Resources.Culture)
                : string.Format(Resources.ResourceManager.GetString("sf_status_reset_failed", Resources.Culture), result);
            if (this.featureView.InducementChecked)
            {
                Currentstatus = featureModel.CheckStatus();
                status += Environment.NewLine + (Resources.ResourceManager.GetString("sf_featurestatus_" + Currentstatus, Resources.Culture) ?? "#" + (int)Currentstatus);
            }
            this.featureView.UpdateStatusArea(status);
            featureModel.ShowKeyOffMessage();
            this.featureView.AllowUserEdits(true);
        }

        /// <summary>
        /// Called when [error occurred in engine operation].
        /// </summary>
        /// <param name="o">The o.</param>
        /// <param name="e">The e.</param>
        /// <version>1.0.0</version>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ErrorOccurredInEngineOperation(object o, RunOperationEventArgs e)
        {
            dynamic logger = logMgr;
            // Operation errors are only logged with their integer code; no dialog is shown.
            logger.AddMessage(this, MessageType.Error, (int)e.Error);
        }

        /// <summary>
        /// Called when [error occurred].
        /// </summary>
        /// <param name="o">The o.</param>
        /// <param name="e">The e.</param>
        /// <version>1.0.0</version>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ErrorOccurred(object o, ErrorOccurredEventArgs e)
        {
            DisplayErrorMessage(e.Error);
            // Edits are re-enabled after every error, including NoError, which shows no dialog.
            this.featureView.AllowUserEdits(true);
        }

        /// <summary>
        /// Initializes the specified registry key path.
        /// </summary>
        /// <param name="regKeyPath">The registry key path.</param>
        /// <param name="errorDisplayValue">The error display.</param>
        /// <param name="kernel">The kernel.</param>
        /// <version>1.0.0</version>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            // The direct cast throws InvalidCastException when the value is not an IErrorDisplay.
            errorDisplay = (IErrorDisplay)errorDisplayValue;
            this.kernelService = kernel;

            //set local string manager for putting messages
            dynamic loc = kernelService;
            this.localizedStrings = (ILocalizedStringProvider)(loc.GetManagedObject(160));
            dynamic kernelServices = kernelService;
            // kernelService and logMgr are assigned before LoadUIPage, which reads the connection
            // type from kernelService.
            logMgr = kernelServices.GetManagedObject(ECM.KERNEL_SERVICES_ARGS, "MessageLogger");
            // On non-kernel connections SetModel must run before Init, or featureModel is null
            // when LoadUIPage uses it.
            LoadUIPage();
        }

        /// <summary>
        /// Unloads this instance.
        /// </summary>
        /// <version>1.0.0</version>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Unload()
        {
            //The model's errors no longer reach this presenter.
            if (this.featureModel != null)
            {
                this.featureModel.ErrorOccurred -= new EventHandler<ErrorOccurredEventArgs>(this.ErrorOccurred);
                this.featureModel.ErrorOccurredInOperation -= new EventHandler<RunOperationEventArgs>(this.ErrorOccurredInEngineOperation);
            }
        }

        /// <summary>
        /// Gets the SCR level file replacement type.
        /// </summary>
        /// <param name="replacementOption">The replacement option string.</param>
        /// <returns>Enum value of the replacement option string</returns>
        /// <version>1.0.0</version>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ReplacementType GetSCRLevelFileReplacementType(string replacementOption)
        {
            // Matches the exact localized text with ordinal, case-sensitive equality. The combo
            // box must be filled from the same resources and culture.
            if (replacementOption == Resources.ResourceManager.GetString("cfg_replacement_options_text_1", Resources.Culture))
            {
                return ReplacementType.ReplaceAll;
            }
            else if (replacementOption == Resources.ResourceManager.GetString("cfg_replacement_options_text_2", Resources.Culture))
            {
                return ReplacementType.ReplaceNeverAttained;
            }
            else if (replacementOption == Resources.ResourceManager.GetString("cfg_replacement_options_text_3", Resources.Culture))
            {
                return ReplacementType.ReplaceGenericName;
            }
            else
            {
                // Null, empty or unmatched text maps to None.
                return ReplacementType.None;
            }
        }

        /// <summary>
        /// Displays the error message.
        /// </summary>
        /// <param name="errorType">The error type.</param>
        /// <version>1.0.0</version>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisplayErrorMessage(FeatureError errorType)
        {
            switch (errorType)
            {
                case FeatureError.ECMCommunicationError:
                    errorDisplay.Show("COMMUNICATION_ERROR", "Communication Error");
                    break;
                case FeatureError.ECMResponseError:
                    errorDisplay.Show("RESPONSE_ERROR", "Response Error");
                    break;
                case FeatureError.ECMCommunicationErrorCSS:
                    errorDisplay.Show("CSS_RESPONSE_ERROR", "Response Error");
                    break;
                case FeatureError.ECMCommunicationErrorEGR:
                    errorDisplay.Show("EGR_RESPONSE_ERROR", "Response Error");
                    break;
                case FeatureError.ECMCommunicationErrorUREA:
                    errorDisplay.Show("UREA_RESPONSE_ERROR", "Response Error");
                    break;
                // NoError shows nothing.
                case FeatureError.NoError:
                    break;
                case FeatureError.ECMCommunicationErrorDEF:
                    errorDisplay.Show("CSS_DEF_TYPE_INCOMPATIBLE", "Communication Error");
                    break;
                default:
                    // Any other value, including undefined ones, shows the generic processing
                    // error.
                    errorDisplay.Show("Processing Error", "Processing Error");
                    break;
            }
        }
        #endregion
    }
}
