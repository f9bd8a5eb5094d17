using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.Insite.AftertreatmentDEFDoserAirValveOverrideTest
{
    /// <summary>
    /// Presenter of the AFT DEF Doser Air Valve Override Test: joins the test page and the model
    /// through the view's events, shows the test's status, warnings and monitors, and passes the
    /// start, stop and valve mode on to the model.
    /// </summary>
    public class TestPresenter : ITestPresenter
    {
        /// <summary>
        /// The statuses with which the ECM has ended the test.
        /// </summary>
        private static readonly TestStatus[] EndStatuses =
        {
            TestStatus.TestCompleted,
            TestStatus.AbortEngineStopped,
            TestStatus.ActiveAirValveFault,
            TestStatus.ProhibitedEngineRunning
        };

        private readonly ITestView _view;

        private ITestModel _model;

        private ILocalizedStringProvider _localization;

        private IErrorDisplay _errorDisplay;

        public TestPresenter(ITestView testView)
        {
            _view = testView;

            _view.SetModel += (sender, e) => SetModel(e.TestSetModel);
            _view.Initialize += (sender, e) => Init(e.RegKeyPath, e.ErrorDisplay, e.Kernel);
            _view.LoadUIPage += (sender, e) => LoadUIPage();
            _view.UnloadUIPage += (sender, e) => Unload();
            _view.OnStartTest += (sender, e) => StartTest();
            _view.OnStopTest += (sender, e) => StopTest();
            _view.TestActiveRequested += (sender, e) => e.RequestStatus = IsTestActive();
            _view.CanExitRequested += (sender, e) => e.RequestStatus = !IsTestActive();
        }

        #region ITestPresenter

        public void SetModel(ITestModel testModel)
        {
            _model = testModel;
        }

        /// <summary>
        /// Takes the host's error display and the test's texts, and listens to the model.
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            _errorDisplay = errorDisplayValue as IErrorDisplay;
            _localization = CNL_Factory.Singleton.CreateObject(ClassIDs.LocalizedStringProvider, new Version(1, 0)) as ILocalizedStringProvider;
            _localization.StringTable = TestResources.ResourceManager;

            _model.TestStatusUpdated += OnTestStatusUpdated;
            _model.ErrorOccurred += OnErrorOccurred;
            _model.ErrorOccurredInOperation += OnErrorOccurredInOperation;
            _model.MonitorUpdated += OnMonitorUpdated;
        }

        /// <summary>
        /// Fills the page: its texts, the monitor grid with the values the ECM holds, and the
        /// test status the ECM reports.
        /// </summary>
        public void LoadUIPage()
        {
            _view.InitializeUI(GetText(MessageIDs.StatusHeader), GetText(MessageIDs.MonitorsHeader), GetText(MessageIDs.RadioButtonsHeader),
                GetText(MessageIDs.CloseRadioButton), GetText(MessageIDs.OpenRadioButton), GetText(MessageIDs.PartiallyOpenRadioButton));
            _view.SetSubtitle(GetText(MessageIDs.Subtitle));
            _view.UpdateGridHeader(GetText(MessageIDs.ParameterText), GetText(MessageIDs.ValueText), GetText(MessageIDs.UnitText));

            _model.SetMonitorParameters();
            List<string> parameters = _model.SupportedMonitorParametersList;
            _view.SetMonitorGridRowCount(parameters.Count + 1);
            for (int index = 0; index < parameters.Count; index++)
            {
                ParameterDisplayInfo displayInfo = _model.GetParameterDisplayInfo(parameters[index]);
                _view.PopulateMonitorGrid(index + 1, displayInfo.DisplayName, displayInfo.DisplayUnits);
                _view.UpdateMonitorGridParameterValue(index + 1, _model.GetDisplayValue(parameters[index]));
            }

            _model.Load();
            if (parameters.Count < TestTokens.MonitorParameters.Length)
            {
                _view.UpdateStatusArea(GetText(MessageIDs.ParameterMissing));
            }
        }

        public void StartTest()
        {
            _model.StartTest();
        }

        public void StopTest()
        {
            _model.StopTest();
        }

        /// <summary>
        /// The new valve mode; a running test is sent it at once.
        /// </summary>
        public void SetUserInput(TestMode testModeValue)
        {
            _model.SetUserInput = testModeValue;
            if (_model.CurrentTestState == TestState.Running)
            {
                _model.ModeChangedResendOperation();
            }
        }

        /// <summary>
        /// The page closes: a running test is stopped and the model is let go.
        /// </summary>
        public void Unload()
        {
            if (_model == null)
            {
                return;
            }

            _model.StopTest();
            _model.TestStatusUpdated -= OnTestStatusUpdated;
            _model.ErrorOccurred -= OnErrorOccurred;
            _model.ErrorOccurredInOperation -= OnErrorOccurredInOperation;
            _model.MonitorUpdated -= OnMonitorUpdated;
            _view.CloseWarning();
            _model = null;
        }

        #endregion

        #region Model events

        /// <summary>
        /// Shows the status; while the ECM waits for the engine to run the warning asks for it.
        /// A status that ends the test stops it; a completed test needs a key cycle.
        /// </summary>
        private void OnTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
            MessageIDs message;
            if (Enum.TryParse(e.Status.ToString(), out message))
            {
                string status = GetText(message);
                if (e.Status == TestStatus.TestCompleted)
                {
                    status += Environment.NewLine + GetText(MessageIDs.KeyCycleRequired);
                }
                _view.UpdateStatusArea(status);
            }

            if (e.Status == TestStatus.WaitingForEngineRunning)
            {
                _view.ShowWarning(GetText(MessageIDs.PopUpWarning), GetText(MessageIDs.Title));
            }
            else
            {
                _view.CloseWarning();
            }

            if (Array.IndexOf(EndStatuses, e.Status) >= 0)
            {
                _model.StopTest();
            }
        }

        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            ShowError(e.Error);
        }

        private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            ShowError(e.Error);
        }

        private void OnMonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            int index = _model == null ? -1 : _model.SupportedMonitorParametersList.IndexOf(e.ParameterId);
            if (index >= 0)
            {
                _view.UpdateMonitorGridParameterValue(index + 1, e.Value);
            }
        }

        #endregion

        /// <summary>
        /// Shows an error on the page's thread: the model also reports from its monitors' thread.
        /// </summary>
        private void ShowError(object error)
        {
            Control page = _view as Control;
            if (page != null && page.InvokeRequired)
            {
                page.BeginInvoke((MethodInvoker)delegate { ShowError(error); });
                return;
            }
            _errorDisplay?.ShowError(error);
        }

        private bool IsTestActive()
        {
            return _model != null && _model.CurrentTestState == TestState.Running;
        }

        /// <summary>
        /// The text of a message of the test, from its resources.
        /// </summary>
        private string GetText(MessageIDs id)
        {
            return _localization.GetLocalizedString(id.ToString());
        }
    }
}
