using System;
using Torlalor.JALNOTEC.AppFrameWork;

namespace Torlalor.JALNOTEC.VGT2HysteresisTest
{
    /// <summary>
    /// Interface for a Test model
    /// </summary>
    public interface ITestModel
    {
        /// <summary>
        /// Returns Test Status
        /// </summary>
        TestStatus TestStatus { set; get; }

        /// <summary>
        /// Get or set current Test state
        /// </summary>
        TestState CurrentTestState { set; get; }

        /// <summary>
        /// Starts a Test operation
        /// </summary>
        TestState StartTest();

        /// <summary>
        /// Stops a Test operation
        /// </summary>
        TestState StopTest();

        /// <summary>
        /// Checks the Test status
        /// </summary>
        TestStatus CheckTestStatus();

        /// <summary>
        /// Raised when the test status changes.
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Raised with new values of the monitored parameters; SetMonitorParameters sets which ones
        /// are monitored.
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Raised once the test has stopped.
        /// </summary>
        event EventHandler TestStopped;

        /// <summary>
        /// Sets the parameters to monitor while the test runs.
        /// </summary>
        void SetMonitorParameters();
    }
}
