/*
 * Defines the model side of the test and the codes it reports. StartTest and StopTest return
 * TestState values, and CurrentTestState holds one. CheckTestStatus yields TestStatus codes.
 * Failures are described by TestError and RunOperationEventError. Results also reach listeners
 * through the five events, not only through return values.
 */
using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.EGRValveActuatorTest
{
    /// <summary>
    /// Values are implicit, so Initialize is 0 and InvalidArg is 6; inserting a member shifts every
    /// later value.
    /// </summary>
    public enum TestState
    {
        Initialize, 
        Precondition,
        Running,
        Stopped,
        OperationFailed,
        InvalidAppState,
        InvalidArg
    }

    public enum TestError
    {
        None = 0,
         /** Status message: Failed to read parameter data **/
        FailedToReadParameterData = 48000,
        /** Status message: Failed to read Test Status enumeration **/
        FailedToReadTestStatusEnum = 48001,

        StopOperationFailed = 15047
    }

    /*
     * Test Status details
     */

    public enum TestStatus
    {
        /// <summary>
        /// Inactive and Active take the implicit values 0 and 1, and the codes after them are
        /// explicit, so TestStatus values are not contiguous.
        /// </summary>
        Inactive,
        Active,
        ENGINE_SPEED_DETECTED = 6,
        FAULT_CONDITIONS_DETECTED = 10,
        BATTERY_VOLTAGE_LOW = 13,
        TEST_PASS = 21,
        TEST_RESPONSE_FAILED = 22,
        TEST_OVERSHOOT_FAILED = 23,
        TEST_STABILITY_FAILED = 24,
        Unknown = 255
    }

    internal enum OperationInputArgument
    {
        Start,
        Stop
    }

    public enum RunOperationEventError
    {
        StartOperationFailed = 0,
        ReadOperationFailed = 1
    }

    public interface ITestModel
    {
        void CheckPrecondition();
        bool CheckConnection();
        TestState StartTest();
        TestState StopTest();
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);
        string GetDisplayValue(string tokenId);
        TestStatus CheckTestStatus();

         List<string> SupportedMonitorParametersList { get; }
        TestStatus TestStatus { get; set; }
        TestState CurrentTestState { get; set; }
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;
        event EventHandler TestStopped;
    }    
}
