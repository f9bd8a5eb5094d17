using System;
using System.Globalization;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.AftertreatmentDEFDoserAccuracyTest
{
    /// <summary>
    /// Presenter of the DEF doser accuracy test: fills the page from the model, asks before the
    /// test starts, before the dosing follows the preconditioning and tells when the test is
    /// complete, and shows the status, the monitors and the errors the model reports. The texts
    /// are the test's messages, looked up by their numbers (MessageIDs).
    /// </summary>
    public class TestPresenter : ITestPresenter
    {
        #region Fields

        private readonly ITestView view;

        private ITestModel model;

        private ILocalizedStringProvider messages;

        private IErrorDisplay errorDisplay;

        #endregion

        /// <summary>
        /// Makes the presenter of the view and listens to its events.
        /// </summary>
        public TestPresenter(ITestView testView)
        {
            view = testView;
            view.SetModel += OnSetModel;
            view.Initialize += OnInit;
            view.LoadUIPage += OnLoadUIPage;
            view.UnloadUIPage += OnUnloadUIPage;
            view.OnStartTest += OnStartTest;
            view.OnStopTest += OnStopTest;
            view.CanExitRequested += OnCanExitRequested;
            view.TestActiveRequested += OnTestActiveRequested;
        }

        #region ITestPresenter

        /// <summary>
        /// Asks the user first, unless the test is under way (the model refuses a second start
        /// then), and starts it; a start the model refuses is reported.
        /// </summary>
        public void StartTest()
        {
            if (!IsTestActive() && view.ShowPopUp(ButtonType.OkCancel, GetText(MessageIDs.WarningOnStart), GetText(MessageIDs.WarningHeader)) != DialogResult.OK)
            {
                return;
            }

            switch (model.StartTest())
            {
                case TestState.InvalidAppState:
                    ShowError(MessageIDs.WarningInvalidApplication);
                    break;
                case TestState.InvalidArguments:
                    ShowError(MessageIDs.InvalidArguments);
                    break;
            }
        }

        public void StopTest()
        {
            model.StopTest();
        }

        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            errorDisplay = errorDisplayValue as IErrorDisplay;
            messages = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
            messages.StringTable = Messages.ResourceManager;
        }

        /// <summary>
        /// Fills the page: its headers, a grid row for each monitor the ECM supports with its
        /// value, and the status the ECM holds.
        /// </summary>
        public void LoadUIPage()
        {
            view.SetSubtitle(GetText(MessageIDs.Subtitle));
            view.InitializeUI(GetText(MessageIDs.StatusHeader), GetText(MessageIDs.MonitorsHeader));
            model.SetMonitorParameters();
            view.SetMonitorGridRowCount(model.SupportedMonitorParametersList.Count + 1);
            view.UpdateGridHeader(GetText(MessageIDs.ParameterText), GetText(MessageIDs.ValueText), GetText(MessageIDs.UnitText));
            for (int i = 0; i < model.SupportedMonitorParametersList.Count; i++)
            {
                string token = model.SupportedMonitorParametersList[i];
                ParameterDisplayInfo displayInfo = model.GetParameterDisplayInfo(token);
                view.PopulateMonitorGrid(i + 1, displayInfo.DisplayName, displayInfo.DisplayUnits);
                view.UpdateMonitorGridParameterValue(i + 1, model.GetDisplayValue(token));
            }
            model.Load();
        }

        /// <summary>
        /// Sets the model and listens to it; a null model is ignored.
        /// </summary>
        public void SetModel(ITestModel testModel)
        {
            if (testModel == null)
            {
                return;
            }

            model = testModel;
            model.TestStatusUpdated += OnTestStatusUpdated;
            model.ErrorOccurred += OnErrorOccurred;
            model.ErrorOccurredInOperation += OnErrorOccurredInOperation;
            model.MonitorUpdated += OnMonitorUpdated;
        }

        /// <summary>
        /// Stops listening to the view and the model.
        /// </summary>
        public void Unload()
        {
            if (model != null)
            {
                model.TestStatusUpdated -= OnTestStatusUpdated;
                model.ErrorOccurred -= OnErrorOccurred;
                model.ErrorOccurredInOperation -= OnErrorOccurredInOperation;
                model.MonitorUpdated -= OnMonitorUpdated;
            }
            view.SetModel -= OnSetModel;
            view.Initialize -= OnInit;
            view.LoadUIPage -= OnLoadUIPage;
            view.UnloadUIPage -= OnUnloadUIPage;
            view.OnStartTest -= OnStartTest;
            view.OnStopTest -= OnStopTest;
            view.CanExitRequested -= OnCanExitRequested;
            view.TestActiveRequested -= OnTestActiveRequested;
        }

        #endregion

        #region Private Methods

        private bool IsTestActive()
        {
            return model != null && (model.CurrentTestState == TestState.Precondition || model.CurrentTestState == TestState.Running);
        }

        /// <summary>
        /// A message's text, by its number.
        /// </summary>
        private string GetText(MessageIDs id)
        {
            return messages.GetLocalizedString(((int)id).ToString(CultureInfo.InvariantCulture));
        }

        private void ShowError(MessageIDs id)
        {
            errorDisplay.Show(GetText(id), GetText(MessageIDs.WarningHeader));
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Shows the status's message (turned into its message by name; a status the test does
        /// not know ends it, and shows as not running). While the test is under way, a completed
        /// preconditioning asks whether to go on with the dosing (else the test is stopped), and a
        /// completed test tells what to do next.
        /// </summary>
        private void OnTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
            MessageIDs message;
            if (!Enum.TryParse(e.Status.ToString(), out message))
            {
                message = MessageIDs.Inactive;
            }
            view.UpdateStatusArea(GetText(message));

            if (!IsTestActive())
            {
                return;
            }
            if (e.Status == TestStatus.PreconditioningCompleted)
            {
                if (view.ShowPopUp(ButtonType.YesNo, GetText(MessageIDs.WarningOnPrecondition), GetText(MessageIDs.WarningHeader)) == DialogResult.Yes)
                {
                    StartTest();
                }
                else
                {
                    StopTest();
                }
            }
            else if (e.Status == TestStatus.TestCompleted)
            {
                view.ShowPopUp(ButtonType.OkCancel, GetText(MessageIDs.WarningOnComplete), GetText(MessageIDs.WarningHeader));
            }
        }

        private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            int index = model.SupportedMonitorParametersList.IndexOf(e.ParameterId);
            if (index >= 0)
            {
                view.UpdateMonitorGridParameterValue(index + 1, e.Value);
            }
        }

        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            errorDisplay.Show(string.Format(CultureInfo.CurrentCulture, messages.GetLocalizedString(e.Error.ToString()), (int)e.Error), GetText(MessageIDs.WarningHeader));
        }

        /// <summary>
        /// A stop the ECM did not take has its message; a start that failed, its error's text.
        /// </summary>
        private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            if (e.Error == RunOperationEventError.StopOperationFailed)
            {
                ShowError(MessageIDs.StopOperationFailed);
            }
            else
            {
                errorDisplay.Show(messages.GetLocalizedString(e.Error.ToString()), GetText(MessageIDs.WarningHeader));
            }
        }

        private void OnSetModel(object sender, SetModelArgs e)
        {
            SetModel(e.TestModel);
        }

        private void OnInit(object sender, InitArgs e)
        {
            Init(e.RegKeyPath, e.ErrorDisplay, e.Kernel);
        }

        private void OnLoadUIPage(object sender, EventArgs e)
        {
            LoadUIPage();
        }

        private void OnUnloadUIPage(object sender, EventArgs e)
        {
            Unload();
        }

        private void OnStartTest(object sender, EventArgs e)
        {
            StartTest();
        }

        private void OnStopTest(object sender, EventArgs e)
        {
            StopTest();
        }

        /// <summary>
        /// The page may be left while no test is under way.
        /// </summary>
        private void OnCanExitRequested(object sender, FuncArgs e)
        {
            e.RequestStatus = !IsTestActive();
        }

        private void OnTestActiveRequested(object sender, FuncArgs e)
        {
            e.RequestStatus = IsTestActive();
        }

        #endregion
    }
}
