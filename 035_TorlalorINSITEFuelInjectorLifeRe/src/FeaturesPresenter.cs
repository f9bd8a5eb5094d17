/*
 * Runs a page that shows and edits an engine utilization value, a fault code type and each fuel
 * injector's runtime and life remaining, passing data between a view and a model. LoadUIPage
 * subscribes to the model's events, creates the key-hint timer and initialises the model; the
 * Initialised handler supplies the localized text provider and connects the view's buttons.
 * LoadUIPage then builds one list of parameter ids: the two settings first, then a runtime and
 * life-remaining pair per injector. Display info, values read and grid rows are all found by
 * position in that list through RuntimeIndex. Unload reverses the subscriptions and disposes the
 * timer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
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
        /// <summary>
        /// Read by the same positions as the id list built in LoadUIPage, so RuntimeIndex(n) and
        /// RuntimeIndex(n) + 1 give injector n's runtime and life-remaining entries.
        /// </summary>
        private List<ParameterDisplayInfo> _readableParameters;
        private object _kernel;
        /// <summary>
        /// Values last read by SendPageRequest, in the same order; IsValueRead compares entered
        /// values against them to skip rows that were not changed.
        /// </summary>
        private string[] outValues;
        /// <summary>
        /// While this runs, ValidateCell shows no further "OnlyDigits" hint; it is created in
        /// LoadUIPage, so ValidateCell needs that call first.
        /// </summary>
        private Timer timerValidate;

        /// <summary>
        /// Set by a failed ValidateInput and cleared by a passing one, so it describes only the
        /// most recent check; OnApplyButtonClicked reads it to stop at the first bad row.
        /// </summary>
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
            // The cast truncates toward zero, so 3.7 becomes 3 before the two-digit hex conversion
            // and enum lookup.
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
            // Each injector's row in turn; the first value that may not be taken stops there.
            for (int injector = 1; RuntimeIndex(injector) < _readableParameters.Count; injector++)
            {
                string[] values = _featureView.GetInjectorValues(injector);
                OnApplyBtnFeature(injector, injector.ToString(CultureInfo.InvariantCulture), values[0], values[1]);
                if (_isInvalidInput)
                {
                    return;
                }
            }
            // Reached only if every row passed validation; the model's HasAppliedValues chooses
            // between the applied and nothing-to-apply messages.
            _featureView.UpdateStatus(GetText(_featureModel.HasAppliedValues ? "AppliedStatus" : "NothingToApply"));
        }

        private void OnSendToECMClicked(object sender, EventArgs e)
        {
            OnSendToECMBtnFeature(_featureView.EngineUtilization, _featureView.FaultCodeType);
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
            // The handlers are attached before Initialize so that the Initialised event can set
            // the text provider that the GetText calls below use.
            _featureModel.Initialised += OnModelInitialised;
            _featureModel.ModelChanged += OnModelChanged;
            _featureModel.ErrorOccurred += OnErrorOccurred;
            timerValidate = new Timer { Interval = FeaturesConstants.InvalidKeyHintTime };
            timerValidate.Tick += Timer_Tick;
            _featureModel.Initialize();

            _featureView.SetTitle(GetText("Title"), GetText("Instructions"));
            _featureView.SetButtonText(GetText("ApplyButton"), GetText("SendToECMButton"));

            // The parameters the page shows: the settings, then each injector's runtime and life
            // remaining.
            int injectors = _featureModel.ReadNumberOfInjectors();
            var parameterIds = new List<int> { FeaturesConstants.EngineUtilizationToken, FeaturesConstants.FaultCodeTypeToken };
            // Tokens are consecutive per injector: injector 3's runtime token is FirstRuntimeToken
            // + 2 and its life-remaining token is FirstLifeRemainingToken + 2.
            for (int injector = 1; injector <= injectors; injector++)
            {
                parameterIds.Add(FeaturesConstants.FirstRuntimeToken + injector - 1);
                parameterIds.Add(FeaturesConstants.FirstLifeRemainingToken + injector - 1);
            }
            _readableParameters = _featureModel.GetParameterDisplayInfo(parameterIds);

            ParameterDisplayInfo engineUtilization = _readableParameters[FeaturesConstants.EngineUtilizationIndex];
            ParameterDisplayInfo faultCodeType = _readableParameters[FeaturesConstants.FaultCodeTypeIndex];
            _featureView.SetSettingLabels(WithUnit(engineUtilization.DisplayName, engineUtilization.DisplayUnit), faultCodeType.DisplayName,
                faultCodeType.Choices ?? new List<string>());
            // With no injectors there is no runtime entry to read, so both column units fall back
            // to empty and WithUnit leaves the headings bare.
            string runtimeUnit = injectors > 0 ? _readableParameters[RuntimeIndex(1)].DisplayUnit : string.Empty;
            string lifeRemainingUnit = injectors > 0 ? _readableParameters[RuntimeIndex(1) + 1].DisplayUnit : string.Empty;
            _featureView.SetInjectorGridHeadings(new[] { GetText("InjectorColumn"), WithUnit(GetText("RuntimeColumn"), runtimeUnit),
                WithUnit(GetText("LifeRemainingColumn"), lifeRemainingUnit), GetText("StatusColumn") });
            for (int injector = 1; injector <= injectors; injector++)
            {
                // Each row keeps the parameter ids of its two cells, taken from the same positions
                // that RuntimeIndex gives for _readableParameters.
                _featureView.AddInjectorRow(string.Format(CultureInfo.InvariantCulture, GetText("InjectorName"), injector),
                    parameterIds[RuntimeIndex(injector)], parameterIds[RuntimeIndex(injector) + 1]);
            }
            SendPageRequest();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the timer is released; the model and view are not disposed here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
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
            // The error display is kept only if the passed object implements IErrorDisplay;
            // otherwise this field stays null.
            _errorDisplay = errorDisplayValue as IErrorDisplay;
            _kernel = kernel;
        }

        public bool ValidateInput(string InputValue, int parameterId, int Row, int Col, object sender)
        {
            // A whole number within the parameter's limits.
            ParameterDisplayInfo parameter = _readableParameters.Find(readable => readable.Id == parameterId);
            int value;
            string message = null;
            // NumberStyles.None accepts digits only, so "-5", " 5", "5.0" and values too large for
            // an int all get the not-a-number message. The range check that follows includes both
            // limits.
            if (!int.TryParse(InputValue, NumberStyles.None, CultureInfo.InvariantCulture, out value))
            {
                message = string.Format(CultureInfo.InvariantCulture, GetText("NotANumber"), parameter.DisplayName);
            }
            else if (value < parameter.Minimum || value > parameter.Maximum)
            {
                message = string.Format(CultureInfo.InvariantCulture, GetText("OutOfRange"), parameter.DisplayName, parameter.Minimum, parameter.Maximum, parameter.DisplayUnit);
            }
            if (message != null)
            {
                _isInvalidInput = true;
                _featureView.ShowInvalidInput(sender, Row, Col, message);
                return false;
            }
            ResetInputState();
            return true;
        }

        /// <summary>
        /// Called per key press; returns whether the key may reach the cell.
        /// </summary>
        public bool ValidateCell(Keys inputChar)
        {
            // Digits and the keys that delete them; a refused key's hint is shown once while the
            // timer runs.
            bool valid = (inputChar >= Keys.D0 && inputChar <= Keys.D9) || (inputChar >= Keys.NumPad0 && inputChar <= Keys.NumPad9)
                || inputChar == Keys.Back || inputChar == Keys.Delete;
            if (!valid && !timerValidate.Enabled)
            {
                _featureView.UpdateStatus(GetText("OnlyDigits"));
                timerValidate.Start();
            }
            return valid;
        }

        public void OnApplyBtnFeature(int rowNumber, string injetorNumber, string inputruntimeValue, string inputLifeRemainingValue)
        {
            int index = RuntimeIndex(int.Parse(injetorNumber, CultureInfo.InvariantCulture));
            // The runtime is checked first, and the || stops there on failure, so at most one
            // invalid-input message is shown per row.
            if (!ValidateInput(inputruntimeValue, _readableParameters[index].Id, rowNumber, FeaturesConstants.RuntimeColumn, null)
                || !ValidateInput(inputLifeRemainingValue, _readableParameters[index + 1].Id, rowNumber, FeaturesConstants.LifeRemainingColumn, null))
            {
                return;
            }
            // A row that holds the values read from the ECM has nothing to apply.
            if (IsValueRead(inputruntimeValue, index) && IsValueRead(inputLifeRemainingValue, index + 1))
            {
                return;
            }
            _featureModel.ApplyInjectorValues(int.Parse(injetorNumber, CultureInfo.InvariantCulture), inputruntimeValue, inputLifeRemainingValue);
            _featureView.SetInjectorStatus(rowNumber, GetText("Applied"));
        }

        public void OnSendToECMBtnFeature(string inputValueEngineutilization, string inputValueFaultCodeType)
        {
            // Row 0: the engine utilization box.
            if (!ValidateInput(inputValueEngineutilization, FeaturesConstants.EngineUtilizationToken, 0, 0, null))
            {
                return;
            }
            // The fault code type is a choice rather than a number, so it is only checked for
            // being empty.
            if (string.IsNullOrEmpty(inputValueFaultCodeType))
            {
                _featureView.UpdateStatus(GetText("ChooseFaultCodeType"));
                return;
            }
            _featureView.UpdateStatus(GetText(_featureModel.SendToECM(inputValueEngineutilization, inputValueFaultCodeType) ? "Sent" : "NotSent"));
        }

        public void Unload()
        {
            // Each handler added in LoadUIPage and UIASInits is removed so that the model and view
            // no longer call into this presenter.
            _featureModel.Initialised -= OnModelInitialised;
            _featureModel.ModelChanged -= OnModelChanged;
            _featureModel.ErrorOccurred -= OnErrorOccurred;
            _featureView.ApplyButtonClick -= OnApplyButtonClicked;
            _featureView.SendToECMButtonClick -= OnSendToECMClicked;
            Dispose();
        }

        private void SendPageRequest()
        {
            // The values the page shows, as the ECM holds them now; the rows' statuses are cleared.
            outValues = _featureModel.ReadValues(_readableParameters.ConvertAll(readable => readable.Id));
            _featureView.SetSettings(outValues[FeaturesConstants.EngineUtilizationIndex], outValues[FeaturesConstants.FaultCodeTypeIndex]);
            // The bound comes from the values read rather than the display list; both come from
            // the same id list.
            for (int injector = 1; RuntimeIndex(injector) < outValues.Length; injector++)
            {
                _featureView.SetInjectorValues(injector, outValues[RuntimeIndex(injector)], outValues[RuntimeIndex(injector) + 1]);
                _featureView.SetInjectorStatus(injector, string.Empty);
            }
        }

        /// <summary>
        /// Where injector n's runtime is in the parameters the page reads (its life remaining next).
        /// </summary>
        private static int RuntimeIndex(int injector)
        {
            // Injector 1 is at FirstInjectorIndex and each later injector is two entries further
            // along: injector 3 is at FirstInjectorIndex + 4.
            return FeaturesConstants.FirstInjectorIndex + (injector - 1) * 2;
        }

        private bool IsValueRead(string value, int index)
        {
            double read;
            // The stored value is parsed as a double, so a read value of "120.0" equals an entry
            // of "120". An unparsable stored value counts as changed, so the row is applied.
            return double.TryParse(outValues[index], NumberStyles.Float, CultureInfo.InvariantCulture, out read)
                && read == int.Parse(value, CultureInfo.InvariantCulture);
        }

        private string GetText(string id)
        {
            return _localizedStringProvider.GetLocalizedString(id);
        }

        private string WithUnit(string name, string unit)
        {
            // With an empty or null unit the name is returned unchanged; otherwise the localized
            // "WithUnit" pattern joins the name and unit.
            return string.IsNullOrEmpty(unit) ? name : string.Format(CultureInfo.InvariantCulture, GetText("WithUnit"), name, unit);
        }

        private void ResetInputState()
        {
            _isInvalidInput = false;
        }

        #region Events

        private void OnModelInitialised(object sender, InitArgs e)
        {
            // The model held so far is replaced by the one the event carries, and the button
            // handlers are attached only once this event arrives.
            _featureModel = e.Model;
            _localizedStringProvider = e.Provider;
            _kernel = e.Kernel;
            UIASInits();
        }

        private void OnModelChanged(object sender, ModelArgs e)
        {
            // Changes raised for a different model are ignored; for this one the page is read
            // again, which also clears the row statuses.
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
            // Stopping after one interval allows ValidateCell to show the digits-only hint again
            // on the next refused key.
            timerValidate.Stop();
        }
        #endregion Events
    }
}
