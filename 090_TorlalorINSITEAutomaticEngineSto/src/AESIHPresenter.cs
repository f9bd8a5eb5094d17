/*
 * Connects the page's view to the ECM model: the constructor subscribes to the view's events, so
 * Init, SetModel, LoadUIPage and Unload run when the view raises them. LoadUIPage sets the page's
 * texts from the feature's resources and, when a model is set, ShowValues fills the grids from the
 * model's parameter lists. Read errors the model raises during a fill are held and only the first
 * is shown once the fill ends, while a failed operation is shown at once; both go through the
 * error display Init received.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.AutomaticEngineStopInhibitHistory
{
    /// <summary>
    /// Joins the page and the model: fills the four grids with what the model reads from the ECM
    /// and runs the service reset; a read or a reset that fails is reported by the error display.
    /// </summary>
    public class AESIHPresenter : IAESIHPresenter
    {
        /// <summary>
        /// Texts are looked up in the current UI culture; GetText falls back to the key itself, so
        /// a missing entry shows its key rather than nothing.
        /// </summary>
        private static readonly ResourceManager Texts = new ResourceManager("Torlalor.INSITE.AutomaticEngineStopInhibitHistory.AESIHResources", typeof(AESIHPresenter).Assembly);

        private readonly IAESIHView view;
        private IAESIHModel model;
        private IErrorDisplay errorDisplay;
        /// <summary>
        /// The first read error of the current ShowValues pass; None while every read has
        /// succeeded.
        /// </summary>
        private FeatureError readError;

        public AESIHPresenter(IAESIHView view)
        {
            this.view = view;
            view.OnInit += (regKeyPath, errorDisplayValue, kernel) => Init(regKeyPath, errorDisplayValue, kernel);
            view.SetModel += SetModel;
            view.OnLoadUIPage += LoadUIPage;
            view.OnUnload += Unload;
        }

        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            // A value that is not an IErrorDisplay leaves the field null, and Show then displays
            // nothing.
            errorDisplay = errorDisplayValue as IErrorDisplay;
        }

        public void SetModel(IAESIHModel featureModel)
        {
            model = featureModel;
            if (model != null)
            {
                // Unload removes these handlers again, so the model stops calling into a presenter
                // whose page is gone.
                model.ErrorOccurred += OnErrorOccurred;
                model.ErrorOccurredInOperation += OnErrorOccurredInOperation;
            }
        }

        /// <summary>
        /// Shows the texts and the ECM's values; without a model the page stays disabled.
        /// </summary>
        public void LoadUIPage()
        {
            view.SetTitle(GetText("Title"));
            view.SetSubtitle(GetText("Subtitle"));
            view.SetIntructionHeader(GetText("InstructionHeader"));
            view.SetIntructions(GetText("Instructions"));
            view.SetAutoEngineStopInfo(GetText("AutoEngineStopInfo"));
            view.SetShortTermInhibitInfoEngine(GetText("ShortTermInhibitInfoEngine"));
            view.SetShortTermInhibitInfoExternalDevice(GetText("ShortTermInhibitInfoExternalDevice"));
            view.SetServiceResetInfo(GetText("ServiceResetInfo"));
            view.SetShowButtonText(GetText("HelpButton"));
            view.SetResetButtonText(GetText("ResetButton"));
            view.SetUpGridHrader();
            if (model == null)
            {
                view.DisableUI();
                return;
            }
            ShowValues();
        }

        public void Unload()
        {
            if (model != null)
            {
                model.ErrorOccurred -= OnErrorOccurred;
                model.ErrorOccurredInOperation -= OnErrorOccurredInOperation;
            }
        }

        /// <summary>
        /// Runs the ECM's service reset and shows the values it leaves.
        /// </summary>
        public void OnResetButtonClicked()
        {
            // A reset the model refuses refreshes nothing; a failure it raises as
            // ErrorOccurredInOperation is shown by that handler.
            if (model != null && model.RunServiceReset())
            {
                ShowValues();
            }
        }

        /// <summary>
        /// Fills the grids, a row a parameter the ECM's metadata has; the first value that cannot
        /// be read is reported once.
        /// </summary>
        private void ShowValues()
        {
            // Cleared first so that an error raised outside this pass, for example during a reset,
            // is not reported here.
            readError = FeatureError.None;
            List<int> auto = model.SupportedAutoParametersList;
            List<int> autoLong = model.SupportedAutoLongParametersList;
            // Each grid gets one row more than its list because values fill rows 1 to Count and
            // row 0 is left out; for 3 parameters the grid has 4 rows and rows 1 to 3 are filled.
            view.SetAutoInfoGridRowCount(auto.Count + 1);
            for (int index = 0; index < auto.Count; index++)
            {
                ParameterDisplayInfo info = model.GetParameterDisplayInfo(ToToken(auto[index]));
                view.PopulateAutoEngineStopInfoGrid(index + 1, info.DisplayName, info.Unit);
                view.PopulateAutoEngineStopInfoShortValue(index + 1, info.ValueText);
                // The long list may be shorter than the short one; rows past its end get no long
                // value.
                if (index < autoLong.Count)
                {
                    view.PopulateAutoInfoGridLongValue(index + 1, model.GetDisplayValue(ToToken(autoLong[index])));
                }
            }

            List<int> engine = model.SupportedEngineParametersList;
            view.SetShortTermInfoEngineGridRowCount(engine.Count + 1);
            for (int index = 0; index < engine.Count; index++)
            {
                ParameterDisplayInfo info = model.GetParameterDisplayInfo(ToToken(engine[index]));
                view.PopulateShortTermInfoEngineGrid(index + 1, info.DisplayName);
                view.PopulateShortTermInfoEngineValue(index + 1, info.ValueText);
            }

            List<int> time = model.SupportedTimeParametersList;
            view.SetServiceResetInfoGridRowCount(time.Count + 1);
            for (int index = 0; index < time.Count; index++)
            {
                ParameterDisplayInfo info = model.GetParameterDisplayInfo(ToToken(time[index]));
                view.PopulateServiceResetInfoGrid(index + 1, info.DisplayName, info.Unit);
                view.PopulateServiceResetInfoValue(index + 1, info.ValueText);
            }

            // The external device grid is enabled and filled only when the model reports that
            // parameter enabled; otherwise it is left as it was.
            if (model.CheckExternalDeviceParameterEnable())
            {
                view.EnableExternalDeviceGrid();
                List<AESIHLogParameter> devices = model.InternalReadExternalDeviceLogArray();
                view.SetSIExternalDeviceGridRowCount(devices.Count + 1);
                for (int index = 0; index < devices.Count; index++)
                {
                    view.PopulateSIExternalDeviceGrid(index + 1, devices[index].Device, devices[index].Count);
                }
            }

            // One message for the whole pass: the text keyed by the error's name, with the error's
            // numeric value formatted into it.
            if (readError != FeatureError.None)
            {
                Show(string.Format(CultureInfo.CurrentCulture, GetText(readError.ToString()), (int)readError));
            }
        }

        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            // Only the first error is kept, so a fill with several failed reads shows a single
            // message.
            if (readError == FeatureError.None)
            {
                readError = e.Error;
            }
        }

        private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            Show(GetText("ResetFailed"));
        }

        private void Show(string message)
        {
            if (errorDisplay != null)
            {
                errorDisplay.Show(message, GetText("Title"));
            }
        }

        private static string ToToken(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }

        private static string GetText(string key)
        {
            return Texts.GetString(key, CultureInfo.CurrentUICulture) ?? key;
        }
    }
}
