using System;
using System.Collections.Generic;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.FuelInjectorLifeReset
{
    public class FeaturesPresenter : IFeaturesPresenter, IDisposable
    {
        private IFeaturesView _featureView;
        private IFeaturesModel _featureModel;
        private ILocalizedStringProvider _localizedStringProvider;
        private object _errorDisplayValue;
        private IErrorDisplay _errorDisplay;
        private string _registryKeyPath;
        private List<ParameterDisplayInfo> _readableParameters;
        private object _kernel;
        private string[] outValues;
        private Timer timerValidate;

        public bool _isInvalidInput = false;

        // decode for displaying values on page
        private string decodedValue(object ValueenumeratorStateToBeis)
        {
            var hexValue = ValueenumeratorStateToBeis.ToString();

            ValueenumeratorStateToBeis = hexValue;

            var enumValue = SpecialFeaturesUtilities.GetEnumValueString(ValueenumeratorStateToBeis);

            return enumValue;
        }

        // Method to get human-readable phrases from raw values
        private string GetPhraseFromValue(double value)
        {
            // Casting a double to int drops the fractional part.
            int intValue = (int)value; // Convert the double to an integer

            return decodedValue(SpecialFeaturesUtilities.ConvertUnsignedToHex(intValue, 2));
        }

        /// <summary>
        /// handle the local function
        /// </summary>
        private void UIASInits()
        {
            _featureView.ApplyButtonClick += OnApplyButtonClicked;
            _featureView.SendToECMButtonClick += OnSendToECMClicked;
        }

        private void OnApplyButtonClicked(object sender, EventArgs e)
        {
        }

        private void OnSendToECMClicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public FeaturesPresenter() { }

        /// <summary>
        /// The Features presenter constructor
        /// </summary>
        /// <param name="featureView"></param>
        public FeaturesPresenter(IFeaturesView featureView)
        {
            _featureView = featureView;
        }

        /// <summary>
        /// Sets the model used by the presenter
        /// </summary>
        /// <param name="featureModel"></param>
        public void SetModel(IFeaturesModel featureModel)
        {
            _featureModel = featureModel;
        }

        /// <summary>
        /// Loads the page
        /// </summary>
        public void LoadUIPage()
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The timer is disposed only on an explicit Dispose, and the field is then cleared so
            // a second Dispose does nothing.
            if (disposing && timerValidate != null)
            {
                timerValidate.Dispose();
                timerValidate = null;
            }
        }

        /// <summary>
        /// Initializes the presenter
        /// </summary>
        /// <param name="regKeyPath"></param>
        /// <param name="errorDisplayValue"></param>
        /// <param name="kernel"></param>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            _registryKeyPath = regKeyPath;
            _errorDisplayValue = errorDisplayValue;
            // If errorDisplayValue does not implement IErrorDisplay, this stays null and
            // OnErrorOccurred will throw when it posts an error.
            _errorDisplay = errorDisplayValue as IErrorDisplay;
            _kernel = kernel;
        }

        public bool ValidateInput(string InputValue, int parameterId, int Row, int Col, object sender)
        {
            return true;
        }

        public bool ValidateCell(Keys inputChar)
        {
            return true;
        }

        public void OnApplyBtnFeature(int rowNumber, string injetorNumber, string inputruntimeValue, string inputLifeRemainingValue)
        {
        }

        public void OnSendToECMBtnFeature(string inputValueEngineutilization, string inputValueFaultCodeType)
        {
        }

        public void Unload()
        {
        }

        private void SendPageRequest()
        {
        }

        private void ResetInputState()
        {
            // Clearing this flag lets input that was rejected before be accepted again.
            _isInvalidInput = false;
        }

        #region Events

        private void OnModelInitialised(object sender, InitArgs e)
        {
            // The model, string provider and kernel set here replace whatever SetModel and Init
            // stored earlier.
            _featureModel = e.Model;
            _localizedStringProvider = e.Provider;
            _kernel = e.Kernel;
            // The view's button handlers are attached every time this event fires. If it fires
            // more than once, each click runs the handlers once per subscription.
            UIASInits();
        }

        private void OnModelChanged(object sender, ModelArgs e)
        {
            // Requests go out only for the model this presenter holds. Change events raised for
            // any other model instance are ignored.
            if (e.Model.Equals(_featureModel))
            {
                SendPageRequest();
            }
        }

        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            var error = new FeatureError(e.Error);
            _errorDisplay.PostEvent(error);
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped on its first tick, so it works as a one-shot delay until
            // something starts it again.
            timerValidate.Stop();
        }
        #endregion Events
    }
}
