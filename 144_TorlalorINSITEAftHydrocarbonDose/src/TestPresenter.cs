using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.AftHydrocarbonDoserSysTest
{
    /// <summary>
    /// Presenter of the aftertreatment hydrocarbon doser system test: joins the test page and the
    /// model through the view's events, shows the test's status and passes the start and stop on
    /// to the model; the model's errors go to the host's error display.
    /// </summary>
    public class TestPresenter : ITestPresenter
    {
        /// <summary>
        /// The message of each status. The message ids are named by number only; they are taken
        /// in the order of the statuses.
        /// </summary>
        private static readonly Dictionary<TestStatusEnum, MessageIDs> StatusMessages = new Dictionary<TestStatusEnum, MessageIDs>
        {
            { TestStatusEnum.INACTIVE, MessageIDs.MsgId3187 },
            { TestStatusEnum.ACTIVE, MessageIDs.MsgId3188 },
            { TestStatusEnum.TEST_FAILED, MessageIDs.MsgId3189 },
            { TestStatusEnum.TEST_PASSED, MessageIDs.MsgId3190 },
            { TestStatusEnum.ACTIVE_ECM_FAULTS, MessageIDs.MsgId3191 },
            { TestStatusEnum.ENGINE_NOT_RUNNING, MessageIDs.MsgId3192 },
            { TestStatusEnum._TEST_OPERATION_INITIATED, MessageIDs.MsgId3193 },
            { TestStatusEnum.Unknown, MessageIDs.MsgId3195 }
        };

        /// <summary>
        /// The message that follows the status once the test has stopped.
        /// </summary>
        private const MessageIDs TestStoppedMessage = MessageIDs.MsgId3196;

        private readonly ITestView _view;

        private ITestModel _model;

        private ILocalizedStringProvider _localization;

        private IErrorDisplay _errorDisplay;

        /// <summary>
        /// The status last shown, which the stopped message follows.
        /// </summary>
        private TestStatusEnum _status = TestStatusEnum.Unknown;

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
            _model.TestStopped += OnTestStopped;
        }

        /// <summary>
        /// Fills the page: its texts and the test status the ECM reports.
        /// </summary>
        public void LoadUIPage()
        {
            _view.SetTitle(GetText(MessageIDs.Title));
            _view.SetSubtitle(GetText(MessageIDs.Subtitle));
            _view.InitializeUI(GetText(MessageIDs.StatusHeader));
            ShowStatus(_model.CheckTestStatus());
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
        /// The page closes: the model is no longer listened to (the page shows nothing more), a
        /// running test is stopped and the model is let go.
        /// </summary>
        public void Unload()
        {
            if (_model == null)
            {
                return;
            }

            _model.TestStatusUpdated -= OnTestStatusUpdated;
            _model.ErrorOccurred -= OnErrorOccurred;
            _model.ErrorOccurredInOperation -= OnErrorOccurredInOperation;
            _model.TestStopped -= OnTestStopped;
            _model.StopTest();
            _model = null;
        }

        #endregion

        #region Model events

        private void OnTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
            ShowStatus(e.Status);
        }

        private void OnTestStopped(object sender, EventArgs e)
        {
            _view.UpdateStatusArea(StatusText(_status) + Environment.NewLine + GetText(TestStoppedMessage));
        }

        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs e)
        {
            ShowError(e.Error);
        }

        private void OnErrorOccurredInOperation(object sender, RunOperationEventArgs e)
        {
            ShowError(e.Error);
        }

        #endregion

        private void ShowStatus(TestStatusEnum status)
        {
            _status = status;
            _view.UpdateStatusArea(StatusText(status));
        }

        /// <summary>
        /// The text of a status; a value the test does not know reads as Unknown.
        /// </summary>
        private string StatusText(TestStatusEnum status)
        {
            MessageIDs message;
            if (!StatusMessages.TryGetValue(status, out message))
            {
                message = StatusMessages[TestStatusEnum.Unknown];
            }
            return GetText(message);
        }

        /// <summary>
        /// Shows an error on the page's thread: the model also reports from its monitor's thread.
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
