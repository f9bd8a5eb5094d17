using System;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.IgnitionSystemOverrideTest
{
    public partial class TestPresenter : ITestPresenter
    {
        private ITestView _testView;
        private ITestModel _testModel;
        private ILocalizedStringProvider _stringLocalizer;
        private object _kernel;
        private IEventPublisher _eventPublisher;
        private IErrorDisplay _errorDisplay;
        public System.Timers.Timer _timer;
        private uint[] CoilIdleRPMArry = new uint[8];
        private int _overrideCount;
        private bool _completeMsgDsply = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="TestPresenter"/> class.
        /// </summary>
        public TestPresenter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TestPresenter"/> class.
        /// </summary>
        /// <param name="testView">The view.</param>
        public TestPresenter(ITestView testView)
        {
            _testView = testView;
            _stringLocalizer = LanguageManager.CreateLocalizedStringProvider(TestConstants.logFilePath + "IgnitionSystemOverrideTest", Assembly.GetExecutingAssembly().GetName().ToString());

            // The presenter never listened to its view: its handlers are joined to the view's events.
            AttachToView();
        }

        #region Private Methods

        /// <summary>
        /// Logs the messages into the Log.
        /// </summary>
        /// <returns></returns>
        private bool LogMessagesAction()
        {
            if (_testView != null)
            {
                Logger.Log(_testView.LoggerPane, MessageType.Info, AddLogTestTopInformation());
            }
            return true;
        }

        #endregion

        #region ITestPresenter Interface

        /// <summary>
        /// Sets the model.
        /// </summary>
        /// <param name="testModel">The test model.</param>
        public void SetModel(ITestModel testModel)
        {
            _testModel = testModel;
        }

        /// <summary>
        /// Loads the Ignition System Override UI page.
        /// </summary>
        public void LoadUIPage()
        {
            if (_testView != null)
            {
                _testView.StartStatusEventHandler = EnableStartButton;
            }
            
        }

        /// <summary>
        /// Enables the start button.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The args.</param>
        private void EnableStartButton
            (object sender, StartStatusArgs args)
        {
            if (_testView != null)
            {
                _testView.StartStatusEventHandler = EnableStartButton;
            }
        }

        /// <summary>
        /// Initializes the specified reg key path.
        /// </summary>
        /// <param name="regKeyPath">The reg key path.</param>
        /// <param name="errorDisplayValue">The error display value.</param>
        /// <param name="kernel">The kernel.</param>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            _errorDisplay = errorDisplayValue as IErrorDisplay;
            _kernel = kernel;
        }

        /// <summary>
        /// Sets the advanced parameters.
        /// </summary>
        /// <returns></returns>
        private bool SetAdvancedParameters()
        {
            return true;
        }

        /// <summary>
        /// Starts the ignition system override test.
        /// </summary>
        /// <returns></returns>
        public void StartTest()
        {
            if (_testModel == null || _testModel.CurrentTestState == TestState.Running)
            {
                return;
            }

            uint[] coils = _testView.GetIgnitionCoilDetails();
            if (coils.Length == 0)
            {
                _testView.UpdateStatusArea(Text(MessageIDs.InvalidArg));
                return;
            }

            if (_testModel.CheckConnection())
            {
                ReadLogData();
                LogMessagesAction();
            }

            _overriddenCoils = coils;
            if (_testModel.StartTest(coils) == TestState.Running)
            {
                _testView.DisableUI(true);
                BeginTimer();
            }
        }

        /// <summary>
        /// Stops the ignition system override test.
        /// </summary>
        public void StopTest()
        {
            if (_testModel == null || _testModel.CurrentTestState != TestState.Running)
            {
                return;
            }

            EndTimer();
            if (_testModel.StopTest(_overriddenCoils) == TestState.Stopped)
            {
                _testView.DisableUI(false);
                Logger.Log(_testView.LoggerPane, MessageType.Info, _stringLocalizer.GetString("TestStopped"));
            }
        }

        /// <summary>
        /// Unloads the ignition system override test.
        /// </summary>
        public void Unload()
        {
            if (_testModel == null)
            {
                return;
            }

            if (_testModel.CurrentTestState == TestState.Running)
            {
                AddLogExitAbortInformation();
                StopTest();
            }

            EndTimer();
            ListenToModel(false);
            _testModel = null;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Occurs when [error occurred].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ErrorOccurredEventArgs"/> instance containing the event data.</param>
        private void OnErrorOccurred(object sender, ErrorOccurredEventArgs args)
        {
            TestAbort(args.Error.ErrorInfo, args.Error.ExceptionInfo);
        }

        /// <summary>
        /// Ons the test status updated.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="TestStatusUpdatedEventArgs"/> instance containing the event data.</param>
        private void OnTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
            _testView.UpdateStatusArea(StatusText(e.Status));
            if (_testModel.CurrentTestState == TestState.Running && e.Status != TestStatus.Active && e.Status != TestStatus.Unknown)
            {
                EndTimer();
                _testModel.CurrentTestState = TestState.Stopped;
                _testView.DisableUI(false);
                LogAbortInformation(AddLogAbortTopInformation(StatusText(e.Status)).ToString());
            }
        }

        /// <summary>
        /// Show the Wait Dialog for pre-requisites.
        /// </summary>
        /// <param name="sender"> Reference of the sender class</param>
        /// <param name="args"> Arguments for the event</param>
        private void OnShowWaitDialogExecutePreReqsEventHandler(object sender, EventArgs args)
        {
            if (_testView != null)
            {
                _testView.ShowWaitDialog(_stringLocalizer.GetString("PleaseWait"), _stringLocalizer.GetString("Wait_Executing_Prereqs"));
            }
        }

        /// <summary>
        /// Close the Wait Dialog
        /// </summary>
        /// <param name="sender"> Reference of the sender class</param>
        /// <param name="args"> Arguments for the event</param>
        private void OnCloseWaitDialogEventHandler(object sender, EventArgs args)
        {
            if (_testView != null)
            {
                _testView.CloseWaitDialog();
            }
        }

        /// <summary>
        /// HandleRunOperation method handles the ecm run operation request
        /// </summary>
        /// <param name="sender"> Reference of the sender class</param>
        /// <param name="args"> Arguments for the event</param>
        private void HandleRunOperation(object sender, FuncArgs args)
        {
            FuncArgs arguments = new FuncArgs();

            try
            {
                arguments.RequestStatus = RunECMOperation(out RunOperationEventError errorInfo);
            }
            catch (Exception ex)
            {
                TestAbort(LanguageResources.ErrorInRunOperation, ex);
                arguments.RequestStatus = false;
            }

            if (_testView != null)
            {
                _testView.RequestEventHandler = HandleRunOperation;
                _testView.RequestStatus = arguments;
            }
        }

        /// <summary>
        /// HandleGetUserParameter method handles the user parameter request
        /// </summary>
        /// <param name="sender"> Reference of the sender class</param>
        /// <param name="args"> Arguments for the event</param>
        private void HandleGetUserParameter(object sender, FuncArgs args)
        {
            FuncArgs arguments = new FuncArgs();

            try
            {
                arguments.RequestStatus = SetAdvancedParameters();
            }
            catch (Exception ex)
            {
                TestAbort(LanguageResources.ErrorInRunOperation, ex);
                arguments.RequestStatus = false;
            }

            if (_testView != null)
            {
                _testView.RequestEventHandler = HandleGetUserParameter;
                _testView.RequestStatus = arguments;
            }
        }

        private void OnUpdateTestModel(object sender, EventArgs args)
        {
            if (_testView != null)
            {
                _testView.UpdateTestModelEventHandler = OnUpdateTestModel;
            }
        }

        /// <summary>
        /// Sets the model.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The args.</param>
        private void OnSetModel(object sender, SetModelArgs args)
        {
            SetModel(args.TestSetModel);
        }

        /// <summary>
        /// Called when initialize.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="InitArgs"/> instance containing the event data.</param>
        private void OnInit(object sender, InitArgs args)
        {
            Init(args.RegKeyPath, args.ErrorDisplay, args.Kernel);
        }

        #endregion


        /// <summary>
        /// Start the IgnitionSystemOverride Timer and start Time out watch
        /// </summary>
        private void BeginTimer()
        {
            if (_timer == null)
            {
                _timer = new System.Timers.Timer(StatusPollingInterval) { SynchronizingObject = _testView as System.ComponentModel.ISynchronizeInvoke };
                _timer.Elapsed += OnTimerElapsed;
            }

            _timer.Start();
        }

        /// <summary>
        /// Stop the IgnitionSystemOverride Timer and start Time out watch
        /// </summary>
        private void EndTimer()
        {
            if (_timer != null)
            {
                _timer.Stop();
            }
        }

        #region To Handle Test Abort
        /// <summary>
        /// Get the Logger Message
        /// </summary>
        /// <param name="value"> Test Status</param>
        /// <returns> The Status Message</returns>
        private string GetStatusMessage(TestStatus value)
        {
            string statusMessage = string.Empty;

            if (value.StatusCode == STATUS_COMPLETE)
            {
                statusMessage = String.Format("{0}", _stringLocalizer.GetString("Complete"));
            }
            return statusMessage;
        }
        #endregion To Handle Test Abort

        #region AddMessage To Log
        /// <summary>
        /// To Add Log information for the test
        /// </summary>
        private string AddLogTestTopInformation()
        {
            StringBuilder messageAppender = new StringBuilder();
            System.DateTime dt = DateTime.Now;
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;

            messageAppender.Append(Environment.NewLine);
            messageAppender.Append(_stringLocalizer.GetString("TestLogHeading"));
            messageAppender.Append(Environment.NewLine);
            messageAppender.Append(Environment.NewLine);

            messageAppender.Append(String.Format("{0}   {1}", _stringLocalizer.GetString("SerialNumber"),
                Common.SerialNumber));

            messageAppender.Append(Environment.NewLine);

            messageAppender.Append(String.Format("{0}   {1}", _stringLocalizer.GetString("ECMModel"),
                Common.EcmDescription));

            messageAppender.Append(Environment.NewLine);

            SetEngineRunTimeandMileageHoursToLog(ref messageAppender);

            messageAppender.Append(Environment.NewLine);

            messageAppender.Append(String.Format("{0}   {1}", dt.ToString(ci), DateTime.Now.ToString(ci)));

            messageAppender.Append(Environment.NewLine);
            return messageAppender.ToString();
        }

        /// <summary>
        /// Gets the system name.
        /// </summary>
        /// <param name="networkname">The network name.</param>
        /// <returns></returns>
        private string GetSystemName(out string networkname)
        {
            string systemname = Dns.GetHostName();
            networkname = systemname;
            return Dns.GetHostEntry(systemname).HostName;
        }
        #endregion AddMessage To Log

        #region AddMessages To Log for Abort

        /// <summary>
        /// To Add Log information for the Abot
        /// </summary>
        private StringBuilder AddLogAbortTopInformation(string statusMessage)
        {
            StringBuilder messageAppender = new StringBuilder();
            System.DateTime dt = DateTime.Now;
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;

            string systemName = GetSystemName(out string networkname);

            messageAppender.Append(String.Format(Environment.NewLine));
            messageAppender.Append(String.Format("{0}   {1}", dt.ToString(ci), DateTime.Now.ToString(ci)));
            messageAppender.Append(String.Format(Environment.NewLine));
            messageAppender.Append(String.Format(_stringLocalizer.GetString("StatusAborted"), statusMessage));
            messageAppender.Append(String.Format(Environment.NewLine));

            if (_testModel != null)
            {
                SetEngineRunTimeandMileageHoursToLog(ref messageAppender);
            }

            messageAppender.Append(String.Format(_stringLocalizer.GetString("AbortReason")));
            messageAppender.Append(String.Format(Environment.NewLine));

            if (null != systemName && false == ((systemName.Equals(networkname)) && (networkname.Length <= systemName.Length)))
            {
                messageAppender.Append(String.Format(Environment.NewLine));
                messageAppender.Append(String.Format("{0}   {1}", _stringLocalizer.GetString("SystemName"), systemName));
            }

            return messageAppender;
        }

        /// <summary>
        /// To Add Log information for the Application Exit Abort
        /// </summary>
        private void AddLogExitAbortInformation()
        {
            StringBuilder messageAppender = new StringBuilder();

            System.DateTime dt = DateTime.Now;
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;

            string systemName = GetSystemName(out string networkname);

            messageAppender.Append(String.Format(Environment.NewLine));
            messageAppender.Append(String.Format("{0}   {1}", dt.ToString(ci), DateTime.Now.ToString(ci)));
            messageAppender.Append(String.Format(Environment.NewLine));
            messageAppender.Append(String.Format(_stringLocalizer.GetString("StatusAborted"),
                _stringLocalizer.GetString("Aborted")));
            messageAppender.Append(String.Format(Environment.NewLine));

            if (_testModel != null)
            {
                SetEngineRunTimeandMileageHoursToLog(ref messageAppender);
            }

            messageAppender.Append(String.Format(Environment.NewLine));
            messageAppender.Append(String.Format(_stringLocalizer.GetString("AbortReason")));
            messageAppender.Append(String.Format(_stringLocalizer.GetString("RequestedTestAbort")));
            messageAppender.Append(String.Format(Environment.NewLine));

            if (null != systemName && false == ((systemName.Equals(networkname)) && (networkname.Length <= systemName.Length)))
            {
                messageAppender.Append(String.Format(Environment.NewLine));
                messageAppender.Append(String.Format("{0}   {1}", _stringLocalizer.GetString("SystemName"), systemName));
            }

            LogAbortInformation(messageAppender.ToString());
        }
        #endregion AddMessages To Log for Abort

        #region Logger Functions
        /// <summary>
        /// To Send the Test Messages to Log
        /// </summary>
        /// <param name="sendMessage"> Logger Message</param>
        private void LogAbortInformation(string sendMessage)
        {
            if (_testModel != null)
            {
                sendMessage = sendMessage + _testModel.GetAdvancedMessages();
            }
            if (_testView != null)
            {
                Logger.Log(_testView.LoggerPane, MessageType.Error, sendMessage);
            }
        }
        #endregion Logger Functions
    }
}
