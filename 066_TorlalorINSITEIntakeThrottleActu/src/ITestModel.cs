using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.IntakeThrottleActuatorTest
{
    /// <summary>
    /// Error codes for the test; None is zero and the other members carry explicit numeric values,
    /// so keep each number unchanged when adding members.
    /// </summary>
    public enum TestError
    {

        None,

        /// <summary>
        /// Raised when monitored parameter values cannot be read.
        /// </summary>
        FailedToReadParameterData = 48000,

        /// <summary>
        /// Raised when the test status value cannot be read.
        /// </summary>
        FailedToReadTestStatusEnum = 48001,

        /// <summary>
        /// Its value sits outside the range used by the two read errors, so do not renumber it to
        /// follow them.
        /// </summary>
        StopOperationFailed = 15047

    }

    /// <summary>
    /// Model side of the test: it runs start and stop, tracks status and state, and reports
    /// progress and failures through its events.
    /// </summary>
    public interface ITestModel
    {
        /// <summary>
        /// Starts the Intake Throttle Actuator test.
        /// </summary>
        TestState StartTest();

        /// <summary>
        ///  Stops the Intake Throttle Actuator test.
        /// </summary>
        TestState StopTest();

        /// <summary>
        /// Get the Parameter display info
        /// </summary>
        /// <param name="parameterId"></param>
        /// <returns></returns>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        /// <summary>
        /// Checks the Test Status
        /// </summary>
        /// <returns></returns>
        TestStatusEnum CheckTestStatus();

        /// <summary>
        /// Sets the monitor parameters
        /// </summary>
        void SetMonitorParameters();

        /// <summary>
        /// Loads the test UI
        /// </summary>
        void Load();

        /// <summary>
        /// Test status updated event
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        /// <summary>
        /// Error occurred event
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Used to notify the test whenever an Error occurs while executing an async operation.
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// Monitor updated event
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Raised after Test has been stopped
        /// </summary>
        event EventHandler TestStopped;

        /// <summary>
        /// list of the parameters that are supported.
        /// </summary>
        List<string> SupportedMonitorParametersList { get; }

        /// <summary>
        /// current Test status.
        /// </summary>
        TestStatusEnum TestStatus { get; set; }

        /// <summary>
        /// current test state.
        /// </summary>
        TestState CurrentTestState { get; set; }
    }
}
