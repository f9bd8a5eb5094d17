using System;
using System.Globalization;

using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.VGTHysteresisTest.Helper
{
    /// <summary>
    /// The test's logic: whether the ECM enables the test (16824378), the status it reports
    /// (16824380), and the test operation (75) it starts and stops with the test state (16788037:
    /// 0 start, 1 stop), all through the page's helper. While the test runs the status is monitored
    /// once a second, and a status other than active ends it. Its events come on the thread that
    /// raised them (the caller's or the monitor's).
    /// </summary>
    public class VGTHysteresisTestLogic
    {
        private const Int32 StartCommand = 0;
        private const Int32 StopCommand = 1;

        private readonly VGTHysteresisTestPage _page;
        private readonly VGTHysteresisTestModel _helper;
        private readonly object _syncRoot = new object();
        private bool _isTestRunning;

        public VGTHysteresisTestLogic(VGTHysteresisTestPage page, VGTHysteresisTestModel pageControls)
        {
            _page = page;
            _helper = pageControls;
        }

        /// <summary>
        /// Raised with true when the test may not run (the ECM does not enable it, or the page was
        /// disabled), with false when it may.
        /// </summary>
        public event Action<bool> LogicFailed;

        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        public event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        /// <summary>
        /// Reads whether the ECM enables the test and reports it; when it does, the status the ECM
        /// reports follows.
        /// </summary>
        public void CheckTestEnabled()
        {
            int enable;
            bool enabled = TryReadValue(VGTHysteresisTestTokens.VGTHysteresisTestEnable, out enable) && enable == VGTHysteresisTestConstants.TestIsEnabled;
            LogicFailed?.Invoke(!enabled);
            VGTHysteresisTestStatus status;
            if (enabled && TryReadStatus(out status))
            {
                RaiseTestStatusUpdated(status);
            }
        }

        /// <summary>
        /// Starts the test unless the ECM reports a status that prohibits it (reported as the
        /// status); then monitors the status. A running test is not started again.
        /// </summary>
        public bool StartTest()
        {
            lock (_syncRoot)
            {
                if (_isTestRunning)
                {
                    return true;
                }
            }
            VGTHysteresisTestStatus status;
            if (!TryReadStatus(out status))
            {
                return false;
            }
            if (IsProhibiting(status))
            {
                RaiseTestStatusUpdated(status);
                return false;
            }
            if (!RunOperation(StartCommand, VGTHysteresisTestError.StartOperationFailed))
            {
                return false;
            }
            lock (_syncRoot)
            {
                _isTestRunning = true;
            }
            RaiseTestStatusUpdated(VGTHysteresisTestStatus.Active);
            try
            {
                _helper.DataChanged += OnMonitorDataChanged;
                _helper.GetMonitor(VGTHysteresisTestTokens.VGTHysteresisTestStatus).Start(VGTHysteresisTestConstants.MonitorPollingRate, VGTHysteresisTestConstants.MonitorUpdateRate);
            }
            catch (Exception ex)
            {
                Logger.Log(MessageType.Error, "VGTHysteresisTestLogic: " + ex);
            }
            return true;
        }

        /// <summary>
        /// Stops the test on the ECM; a stop the ECM does not take is reported and leaves the test
        /// running.
        /// </summary>
        public bool StopTest()
        {
            if (!RunOperation(StopCommand, VGTHysteresisTestError.StopOperationFailed))
            {
                return false;
            }
            EndTest();
            RaiseTestStatusUpdated(VGTHysteresisTestStatus.Inactive);
            return true;
        }

        /// <summary>
        /// Stops the test when it runs.
        /// </summary>
        public void DisableTest()
        {
            bool running;
            lock (_syncRoot)
            {
                running = _isTestRunning;
            }
            if (running)
            {
                StopTest();
            }
        }

        /// <summary>
        /// The test cannot go on (the engine stopped): a running test is stopped and the page
        /// takes no more starts.
        /// </summary>
        public void DisablePageOnFailedTest()
        {
            DisableTest();
            LogicFailed?.Invoke(true);
        }

        /// <summary>
        /// The test's name, as the page's texts give it.
        /// </summary>
        public string Gettestname()
        {
            return _helper.GetString("TestName");
        }

        /// <summary>
        /// A status other than active, while the test runs, means the ECM ended it.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs args)
        {
            if (args.ParameterToken != VGTHysteresisTestTokens.VGTHysteresisTestStatus)
            {
                return;
            }
            double raw;
            VGTHysteresisTestStatus status = double.TryParse(Convert.ToString(args.Value, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out raw)
                ? ToTestStatus((int)raw) : VGTHysteresisTestStatus.Unknown;
            lock (_syncRoot)
            {
                if (!_isTestRunning || status == VGTHysteresisTestStatus.Active)
                {
                    return;
                }
            }
            EndTest();
            RaiseTestStatusUpdated(status);
        }

        private void EndTest()
        {
            lock (_syncRoot)
            {
                _isTestRunning = false;
            }
            try
            {
                _helper.DataChanged -= OnMonitorDataChanged;
                _helper.GetMonitor(VGTHysteresisTestTokens.VGTHysteresisTestStatus).Stop();
            }
            catch (Exception ex)
            {
                Logger.Log(MessageType.Error, "VGTHysteresisTestLogic: " + ex);
            }
        }

        /// <summary>
        /// Runs the test operation with the test state; an ECM that refuses it for its state is
        /// reported as the invalid application state, any other failure as the error given.
        /// </summary>
        private bool RunOperation(Int32 command, VGTHysteresisTestError error)
        {
            int result;
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(VGTHysteresisTestTokens.StartStop, command);
                IGroup outParams;
                result = _helper.Services.ExecuteOperation(VGTHysteresisTestTokens.runVGTHysteresisTest, inputArgs, out outParams);
            }
            catch (Exception ex)
            {
                Logger.Log(MessageType.Error, "VGTHysteresisTestLogic: " + ex);
                result = -1;
            }
            if (result == VGTHysteresisTestConstants.OperationSuccess)
            {
                return true;
            }
            if (result == VGTHysteresisTestConstants.InvalidApplicationState)
            {
                RaiseTestStatusUpdated(VGTHysteresisTestStatus.InvalidApplicationState);
            }
            else
            {
                ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
            }
            return false;
        }

        private static bool IsProhibiting(VGTHysteresisTestStatus status)
        {
            return (status >= VGTHysteresisTestStatus.ECMProhibited && status <= VGTHysteresisTestStatus.ActiveDatalinkFaults)
                || status == VGTHysteresisTestStatus.InvalidApplicationState;
        }

        private static VGTHysteresisTestStatus ToTestStatus(int value)
        {
            return Enum.IsDefined(typeof(VGTHysteresisTestStatus), value) ? (VGTHysteresisTestStatus)value : VGTHysteresisTestStatus.Unknown;
        }

        /// <summary>
        /// The status the ECM reports; false (reported) when it cannot be read.
        /// </summary>
        private bool TryReadStatus(out VGTHysteresisTestStatus status)
        {
            int value;
            if (!TryReadValue(VGTHysteresisTestTokens.VGTHysteresisTestStatus, out value))
            {
                status = VGTHysteresisTestStatus.Unknown;
                ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(VGTHysteresisTestError.FailedToReadParameterData));
                return false;
            }
            status = ToTestStatus(value);
            return true;
        }

        private void RaiseTestStatusUpdated(VGTHysteresisTestStatus status)
        {
            TestStatusUpdated?.Invoke(this, new TestStatusUpdatedEventArgs(status));
        }

        /// <summary>
        /// The token's raw value as the ECM gives it; false when it cannot be read.
        /// </summary>
        private bool TryReadValue(string token, out int value)
        {
            value = 0;
            try
            {
                IParameter parameter = _helper.Services.ReadParameter(int.Parse(token, CultureInfo.InvariantCulture));
                if (parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    value = Convert.ToInt32(Convert.ToDouble(Convert.ToString(parameter.RawValue, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(MessageType.Error, "VGTHysteresisTestLogic: " + ex);
            }
            return false;
        }
    }
}
