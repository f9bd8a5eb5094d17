using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.EnginePrimePumpOverrideTest
{
    /// <summary>
    /// Enum to check the current state of the Test - Initialize, Precondition, Running, etc.
    /// </summary>
    public enum TestState
    {
        /// <summary>
        /// Initialize is 0 and so is the default value of any unassigned TestState field.
        /// </summary>
        Initialize,
        Precondition,
        Running,
        Stopped,
        OperationFailed,
        InvalidAppState,
        InvalidArg,
    }

    /// <summary>
    /// Enum to check the current state of the test.
    /// 0 = INACTIVE
    /// 1 = ACTIVE
    /// 2 = ENGINE SPEED DETECTED
    /// 3 = ACTIVE FAULT
    /// 13 = BATTERY VOLTAGE LOW
    /// </summary>
    public enum TestStatus
    {
        /// <summary>
        /// Members without an explicit value count up from zero, so Inactive is 0, Active 1,
        /// EngineSpeedDetected 2 and ActiveFault 3, matching the numbered list above.
        /// </summary>
        Inactive,
        Active,
        EngineSpeedDetected,
        ActiveFault,
        /// <summary>
        /// BatteryVoltageLow is pinned to 13 so the gap after ActiveFault is kept; inserting a
        /// member before it would not shift this value.
        /// </summary>
        BatteryVoltageLow = 13,
        /// <summary>
        /// Unknown sits at 255, outside every listed status, so it can stand for any value that
        /// matches none of the others.
        /// </summary>
        Unknown = 255
    }

    /// <summary>
    /// Enum gives list of possible errors that can arise in the test.
    /// </summary>
    public enum TestError
    {
        None = 0,
        /// <summary>
        /// Error codes are fixed numbers rather than sequential, so reordering these members does
        /// not change the value each one carries.
        /// </summary>
        FailedToReadParameterData = 48000,
        FailedToReadTestStatusEnum = 48001,
        /// <summary>
        /// StopOperationFailed uses a code in a different range from the read failures; keep the
        /// explicit value if the member is moved.
        /// </summary>
        StopOperationFailed = 15047
    }

    /// <summary>
    /// Enum gives the operations that can fail while the test runs.
    /// </summary>
    public enum RunOperationEventError
    {
        /// <summary>
        /// No explicit values here, so StartOperationFailed is 0 and ReadOperationFailed is 1;
        /// adding a member above them changes both.
        /// </summary>
        StartOperationFailed,
        ReadOperationFailed,
    }

    /// <summary>
    /// Test Model Interface
    /// </summary>
    public interface ITestModel
    {
        #region Declaration
        /// <summary>
        /// A collection of monitor parameters supported by the Test.
        /// </summary>
        List<string> SupportedMonitorParametersList { get; }

        /// <summary>
        /// Current Test Status - Inactive, EngineSpeedDetected, ActiveFault, Active, etc.
        /// </summary>
        TestStatus TestStatus { get; set; }

        /// <summary>
        /// Current State of the test - Initialize, Running, Stopped, OperationFailed, etc.
        /// </summary>
        TestState CurrentTestState { get; set; }

        /// <summary>
        /// Checks the precondition required before starting the test.
        /// </summary>
        /// <returns>Returns success if met otherwise error occurred.</returns>
        TestState CheckPrecondition();

        /// <summary>
        /// Public methods to start the test.
        /// </summary>
        /// <returns>Returns success if test start otherwise error occurred.</returns>
        TestState StartTest();

        /// <summary>
        /// Public method to stop the test.
        /// </summary>
        /// <returns>Returns success if test stop otherwise error occurred.</returns>
        TestState StopTest();

        /// <summary>
        /// Get the parameter display information which includes parameter id, parameter name, parameter display name, unit information.
        /// </summary>
        /// <param name="parameterId">Name of the Parameter</param>
        /// <returns>Returns the Parameter display information of the given parameter.</returns>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        /// <summary>
        /// Gets the displayed string value of the given field as string.
        /// </summary>
        /// <param name="parameterId">Id of the Parameter</param>
        /// <returns>Returns the parameter value in the string.</returns>
        string GetParameterValue(int parameterId);

        /// <summary>
        /// Check the current test status.
        /// </summary>
        /// <returns>Returns the current test status.</returns>
        TestStatus CheckTestStatus();
        #endregion
                
        #region Events
        /// <summary>
        /// Test Status Updation Done
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        /// <summary>
        /// Error Occurred generic
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Error Occurred in an operation
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// Monitor Update event.
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Test Stop Event.
        /// </summary>
        event EventHandler TestStopped;
        #endregion
    }
}
