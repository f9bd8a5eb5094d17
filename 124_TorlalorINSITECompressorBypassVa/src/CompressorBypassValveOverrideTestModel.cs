/*
 * Drives a compressor bypass valve override test by passing view events to the model and model
 * results back to the view. Init must run before any start or stop: it opens the common log, takes
 * the event publisher from the kernel, hooks the error display, and builds the monitor timer whose
 * Elapsed goes to OnTimerElapsed. SetModel and LoadUIPage subscribe to the model and the view, and
 * LoadUIPage disables both buttons until the view is shown. StartTest and StopTest send a run
 * operation through ModelRunOperationRequested. On success it sets the requested valve position,
 * whose setter clicks the matching view control, and switches the timer on or off.
 */
using System;
using System.Linq;
using System.Text;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Errors;
using System.IO;
using System.Windows.Forms;
using ECMTESTAPILib;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using ECMSERVICESAPILib;
using Torlalor.INSITE.MessageLogger;
using System.Threading;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Events;
using System.Timers;
using System.Globalization;
// IKernel is the kernel's system interface; the file did not name its namespace.
using Torlalor.INSITE.Kernel.SystemInterface.CNL;

namespace Torlalor.INSITE.CompressorBypassValveOverrideTest
{
    #region Event Arguements
    /// <summary>
    /// Carries a valve position to valve-position handlers. The constructor sets it, and the setter
    /// stays public.
    /// </summary>
    public class ValvePositionUpdatedEventArgs : EventArgs
    {
        public ValvePosition ValvePosition { get; set; }
        public ValvePositionUpdatedEventArgs(ValvePosition valvePosition)
        {
            ValvePosition = valvePosition;
        }
    }

    /// <summary>
    /// Handlers write RequestStatus back into the args, so whoever raises the event reads the
    /// outcome after the handlers return.
    /// </summary>
    public class FuncArgs : EventArgs
    {
        public bool RequestStatus
        {
            get;
            set;
        }
    }
    #endregion
    public partial class TestPresenter : ITestPresenter
    {
        #region Private Memeber Declaration
        private ITestView _testView;
        private ITestModel _testModel;
        private ILocalizedStringProvider _localizedStringProvider;
        private object _kernel;
        /// <summary>
        /// Created in Init and not running until a successful start enables it. A successful stop
        /// disables it again.
        /// </summary>
        public System.Timers.Timer _timer;
        private IEventPublisher _eventPublisher;
        private IErrorDisplay _errorDisplay;
        /// <summary>
        /// Backing store for _cboBypassValveRequestStatus. Writing this field directly skips the
        /// view clicks that the property setter makes.
        /// </summary>
        private ValvePosition _valvePosition;
        private bool _testRunning;
        #endregion
        #region Constructor
        /// <summary>
        /// Leaves _testView unset, so any method that touches the view needs the view-taking
        /// constructor.
        /// </summary>
        public TestPresenter()
        {

        }

        public TestPresenter(ITestView testView)
        {
            _testView = testView;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Ignores the error details and always shows the same fixed message. Init subscribes it to
        /// ErrorOccuredTranslated.
        /// </summary>
        void ModelErrorOccured(object sender, ErrorOccurredEventArgs e)
        {
            _testView.SetTestMessage(EventStrings.ModelErrorOccured);
        }
        /// <summary>
        /// For a start that returns ErrorCode 0, it requests Open, which calls the view's
        /// Open_Click, and starts the timer. A successful stop requests Reset, stops the timer and
        /// disables Stop. Any nonzero code only shows the failure text, leaving the valve and timer
        /// as they were. _timer must already exist, so Init comes first.
        /// </summary>
        void ModelRunOperationRequested(object sender, RunOperationEventArgs e)
        {
            // Only an ErrorCode of TestConstants.OperationSuccess (0) counts as success. (The answer
            // was declared as the error enumeration, which has no ErrorCode.)
            RunOperationEventArgs runOperationResponse = _testModel.RunTest(e.RunOperation);

            if (runOperationResponse.ErrorCode == TestConstants.OperationSuccess)
            {
                // Any operation not equal to the start code takes the stop branch.
                if (e.RunOperation.Equals((int)RunOperation.StartTest))
                {
                    _cboBypassValveRequestStatus = ValvePosition.Open;
                    _timer.Enabled = true;
                }
                else
                {
                    _cboBypassValveRequestStatus = ValvePosition.Reset;
                    _timer.Enabled = false;
                    _testView.SetStopButtonEnabledState(false);
                }
            }
            else
            {
                _testView.SetTestMessage(EventStrings.CommandSendingFailure);
            }
        }
        /// <summary>
        /// Reads the status from the model, not from the args. For example, Running with Open
        /// requested disables Start and shows "State- Open , Return Value-1". Any other status
        /// enables Start and shows "Return Value-0".
        /// </summary>
        void ModelTestStatusUpdated(object sender, TestStatusUpdatedEventArgs e)
        {
            TestStatus test = _testModel.TestStatus;
            _testView.SetTestMessage(GetTestStatus(test));

            if (test == TestStatus.Running)
            {
                _testView.SetStartButtonEnabledState(false);
                _testView.SetValvePositionStatus("State- " + _cboBypassValveRequestStatus + " , " + "Return Value-1");
            }
            else
            {
                _testView.SetStartButtonEnabledState(true);
                _testView.SetValvePositionStatus("State- " + _cboBypassValveRequestStatus + " , " + "Return Value-0");
            }
        }
        /// <summary>
        /// Positions that GetValvePosition does not map, such as Open, set an empty message.
        /// </summary>
        void ModelBypassValveStateUpdated(object sender, ValvePositionUpdatedEventArgs e)
        {
            ValvePosition valvePosition = _testModel.BypassValveState;
            _testView.SetTestMessage(GetValvePosition(valvePosition));
        }
        void ModelAmbientAirTempUpdated(object sender, System.EventArgs e)
        {
            _testView.SetAmbientAirTemp(_testModel.AmbientAirTemp.ToString());
        }
        /// <summary>
        /// Passes the literal 128, the same value as TestConstants.OperationID.
        /// </summary>
        void ReqMonitor(object sender, FuncArgs e)
        {
            e.RequestStatus = RequestService(128);
            return;
        }
        /// <summary>
        /// ReadValue always returns true, so this always reports success.
        /// </summary>
        void ReadMonitor(object sender, FuncArgs e)
        {
            e.RequestStatus = ReadValue();
            return;
        }
        /// <summary>
        /// The empty text makes UpdateSummaryFile build a full summary row instead of writing the
        /// text branch.
        /// </summary>
        void RemoveSummaryFile_Click(object sender, System.EventArgs e)
        {
            this.UpdateSummaryFile(sender, "");
            return;
        }
        void ClearPreviousDetailedData_Click(object sender, System.EventArgs e)
        {
            WriteDetailedDataToFile(sender, "");
            return;
        }
        void ClearAllData_Click(object sender, System.EventArgs e)
        {
            ClearAllData();
            return;
        }
        void View_Shown(object sender, System.EventArgs e)
        {
            // Bottom Grid
            _testView.SelectRow(0);

            // Button State  
            _testView.SetStartButtonEnabledState(true);
            _testView.SetStopButtonEnabledState(false);
        }
        /// <summary>
        /// Swaps the model without subscribing to its TestStatusUpdated, unlike SetModel.
        /// </summary>
        void ModelSetModelRequested(object sender, SetModelArgs e)
        {
            _testModel = e.TestSetModel;
        }
        /// <summary>
        /// Ignores the InitArgs values and calls Exit, the same call Unload makes.
        /// </summary>
        void Init(object sender, InitArgs e)
        {
            Exit();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Each call adds another subscription. Calling it twice with the same model runs
        /// ModelTestStatusUpdated twice per update.
        /// </summary>
        public void SetModel(ITestModel testModel)
        {
            _testModel = testModel;
            _testModel.TestStatusUpdated += new EventHandler<TestStatusUpdatedEventArgs>(ModelTestStatusUpdated);
        }

        /// <summary>
        /// Call once: every call adds the six view subscriptions again. Start stays disabled until
        /// View_Shown enables it.
        /// </summary>
        public void LoadUIPage()
        {
            _testView.ReqMonitor += new ReqMonitorEventHandler(ReqMonitor);
            _testView.ReadMonitor += new ReadMonitorEventHandler(ReadMonitor);
            _testView.SummaryFileRemove += new SummaryFileRemoveEventHandler(RemoveSummaryFile_Click);
            _testView.DetailFileClear += new PreviousDataFileClearEventHandler(ClearPreviousDetailedData_Click);
            _testView.ClearAllData += new ClearAllDataEventHandler(ClearAllData_Click);
            _testView.ViewShown += new ShownEventHandler(View_Shown);

            _testView.SetExportPath(GetExportPath());
            _testView.SetStartButtonEnabledState(false);
            _testView.SetStopButtonEnabledState(false);        
        }

        /// <summary>
        /// The kernel must implement IKernel and errorDisplayValue must implement IErrorDisplay, or
        /// the casts throw InvalidCastException. The timer is only configured here, with a 1000 ms
        /// interval that repeats once enabled. With no synchronizing object, Elapsed runs on a
        /// thread-pool thread.
        /// </summary>
        public void Init(string regKeyPath, object errorDisplayValue, object kernel)
        {
            // Opening Common Log File
            CommonLogger.GetInstance().Open();

            _kernel = kernel;

            _eventPublisher = (IEventPublisher)((IKernel)kernel).GetService(typeof(IEventPublisher));

            _errorDisplay = (IErrorDisplay)errorDisplayValue;
            _errorDisplay.ErrorOccuredTranslated += new EventHandler<ErrorOccurredEventArgs>(ModelErrorOccured);

            _timer = new System.Timers.Timer();
            _timer.Interval = TestConstants.MonitorUpdateRate;
            _timer.Elapsed += new ElapsedEventHandler(OnTimerElapsed);
        }

        public void StartTest()
        {
            RunOperation runOperation = new RunOperation(RunOperation.StartTest);
            // The fault indicator is reset whether or not the start succeeds. (The start ran the
            // operation past the handler that takes its answer, opens the valve and runs the
            // monitor timer.)
            ModelRunOperationRequested(this, new RunOperationEventArgs(runOperation));
            _testView.ResetECMFaultActive();
        }

        public void StopTest()
        {
            RunOperation runOperation = new RunOperation(RunOperation.StopTest);
            // The stop, too, ran past the handler that resets the valve and stops the timer.
            ModelRunOperationRequested(this, new RunOperationEventArgs(runOperation));
        }

        public void Unload()
        {
            Exit();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Failed maps to the completed-with-error text. Any status not listed gives an empty
        /// string.
        /// </summary>
        private string GetTestStatus(TestStatus o)
        {
            switch (o)
            {
                case TestStatus.Idle:
                    return EventStrings.TestStatusIdle;
                case TestStatus.Running:
                    return EventStrings.TestStatusRunning;
                case TestStatus.Completed:
                    return EventStrings.TestStatusCompleted;
                case TestStatus.Failed:
                    return EventStrings.TestStatusCompletedErrror;
                default:
                    return String.Empty;
            }
        }
        /// <summary>
        /// Setting Open, Close, Command or Reset also clicks the matching view control. Any other
        /// position is stored with no view call.
        /// </summary>
        private ValvePosition _cboBypassValveRequestStatus
        {
            get
            {
                return _valvePosition;
            }
            set
            {
                _valvePosition = value;
                switch (_valvePosition)
                {
                    case ValvePosition.Open:
                        _testView.Open_Click();
                        break;
                    case ValvePosition.Close:
                        _testView.Close_Click();
                        break;
                    case ValvePosition.Command:
                        _testView.ClosedByEcm_Click();
                        break;
                    case ValvePosition.Reset:
                        _testView.Reset_Click();
                        break;
                }
            }
        }
        /// <summary>
        /// Only five positions have text. Open, Command and Reset, among others, fall to the empty
        /// string.
        /// </summary>
        private string GetValvePosition(ValvePosition o)
        {
            switch (o)
            {
                case ValvePosition.Close:
                    return EventStrings.ValveClosed;
                case ValvePosition.OpenForCompressionBrake:
                    return EventStrings.ValveOpenCompBrake;
                case ValvePosition.OpenForECMRegen:
                    return EventStrings.ValveOpenEcmRegen;
                case ValvePosition.OpenForShutdown:
                    return EventStrings.ValveOpenEcmShutdown;
                case ValvePosition.OpenForLaunch:
                    return EventStrings.ValveOpenEcmLaunch;
                default:
                    return String.Empty;
            }
        }
        /// <summary>
        /// Builds one 14-column CSV row with no trailing comma. The columns are local time, Unix
        /// milliseconds, eight test fields read from the view, then four MonitorData values.
        /// </summary>
        private System.Text.StringBuilder OutputSummaryFileData()
        {
            MonitorData monitorData = new MonitorData();
            TestData testData = new TestData();

            testData = UpdateLabels();

            // Clear the output
            StringBuilder str = new StringBuilder();

            // Output CSV Data
            String strDate = DateTime.Now.ToString();

            TimeSpan epochTicks = new TimeSpan(new DateTime(1970, 1, 1).Ticks);
            // Subtracts the epoch's ticks from the current UTC ticks. For example, one second past
            // the epoch gives 10,000,000 ticks, which is 1000 in TotalMilliseconds.
            TimeSpan unixTicks = new TimeSpan(DateTime.UtcNow.Ticks) - epochTicks;

            str.Append(strDate);
            str.Append(",");
            str.Append(unixTicks.TotalMilliseconds);
            str.Append(",");

            str.Append(testData.ECM);
            str.Append(",");
            str.Append(testData.EngineSerialNumber);
            str.Append(",");
            str.Append(testData.Cal);
            str.Append(",");
            str.Append(testData.VIN);
            str.Append(",");

            str.Append(testData.EngineHours);
            str.Append(",");
            str.Append(testData.MiniumIdleHrs);
            str.Append(",");

            str.Append(testData.AmbAirTemp);
            str.Append(",");
            str.Append(testData.ECMFaultActive);
            str.Append(",");

            str.Append(monitorData.OutVTGMin);
            str.Append(",");
            str.Append(monitorData.OutVTGMax);
            str.Append(",");
            str.Append(monitorData.CurrMin);
            str.Append(",");
            str.Append(monitorData.CurrMax);

            return str;
        }
        /// <summary>
        /// A null or empty text writes a full summary row. Any other text is written with a
        /// trailing comma after Clear() runs. The file date uses the invariant culture, so its
        /// month-day-year form does not change with the locale.
        /// </summary>
        private void UpdateSummaryFile(object sender, String strText)
        {
            StringBuilder str = new StringBuilder();

            String strDate;
            if (string.IsNullOrEmpty(strText))
            {
                str = OutputSummaryFileData();
                strDate = DateTime.Now.ToString("MM-dd-yyyy", CultureInfo.InvariantCulture);
                WriteSummaryDataToFile(str, strDate);
            }
            else
            {
                str.Append(strText);
                str.Append(",");
                Clear();
                strDate = DateTime.Now.ToString("MM-dd-yyyy", CultureInfo.InvariantCulture);
                WriteSummaryDataToFile(str, strDate);
            }
        }

        private void UpdateLogger(string strText)
        {
            CommonLogger.GetInstance().Publish(MessageType.Information, strText);
        }

        /// <summary>
        /// Produces "&lt;local time&gt;,, No Update", which leaves the second column empty.
        /// </summary>
        private StringBuilder DoBottomGridReadings()
        {
            // Clear the output.
            StringBuilder str = new StringBuilder();

            // Output CSV Data
            String strDate = DateTime.Now.ToString();
            str.Append(strDate);
            str.Append(",");
            str.Append(", No Update");

            return str;
        }

        private TestData UpdateLabels()
        {
            TestData testData;
            testData = _testView.GetTestDataDetails();
            return testData;
        }

        /// <summary>
        /// Saves the selected row, reads with row 0 selected, restores the saved row, and then
        /// writes the detailed line.
        /// </summary>
        private bool ReadValue()
        {
            StringBuilder str;
            // Last row selected.
            int indexMax = _testView.SelectedRowIndex;

            // Backup the row selected and then set to top of grid.
            _testView.SelectRow(0);

            str = DoBottomGridReadings();

            // Back to row before the grid was reset.
            _testView.SelectRow(indexMax);
            WriteDetailedDataToFile(this, str.ToString());

            return true;
        }
        /// <summary>
        /// Raises the status event before the valve-position event.
        /// </summary>
        private void updateView(object sender, EventArgs s)
        {
            RaiseTestStatusUpdated();
            RaiseValvePositionUpdated();
        }
        #endregion
    }
}
