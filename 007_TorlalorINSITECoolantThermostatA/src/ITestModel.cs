using System;
using System.Collections.Generic;

// *** INTERFACE ***

namespace Torlalor.INSITE.CoolantThermostatActuatorTest
{
    /// <summary>
    /// The numbers are explicit and not in declaration order. Keep them unchanged, because a raw
    /// status number cast to this enum is matched by value. Casting a number that is not listed
    /// gives an unnamed value, not Unknown.
    /// </summary>
    public enum TestStatus
    {
        /// <summary>
        /// An unassigned TestStatus defaults to 0, which reads as INACTIVE.
        /// </summary>
        INACTIVE = 0,
        ACTIVE = 1,
        BATTERY_VOLTAGE_LOW = 13,
        ENGINE_SPEED_DETECTED = 6,
        TEST_PASS = 21,
        TEST_STABILITY_FAILED = 24,
        TEST_OVERSHOOT_FAILED = 23,
        FAULT_CONDITIONS_DETECTED = 10,
        TEST_RESPONSE_FAILED = 22,
        Unknown = 255
    }

    /// <summary>
    /// Initialize is 0, so it is the default. The ordinary states run 0 to 4, and InvalidAppState
    /// sits far apart at 65533.
    /// </summary>
    public enum TestState
    {
        Initialize = 0,
        Precondition = 1,
        Running = 2,
        Stopped = 3,
        OperationFailed = 4,
        InvalidAppState = 65533
    }

    /// <summary>
    /// StartOperationFailed is 0, so an unset value reads as a start failure.
    /// </summary>
    public enum RunOperationEventError
    {
        StartOperationFailed = 0,
        StopOperationFailed = 1
    }

    /// <summary>
    /// Public Interface
    /// Provide interactions with SCIL will be completed through parameters.
    /// </summary>
    public interface ITestModel
    {
        /// <returns>returns a boolean to indiacte communtaion with ECM</returns>
        bool CheckConnection();

        /// <summary>
        /// To start test
        /// </summary>
        TestState StartTest();

        /// <summary>
        /// To stop test
        /// </summary>
        TestState StopTest();

        /// <summary>
        /// Gets the Parameter information to be Displayed.
        /// </summary>
        /// <param name="parameterId">ECM Display Parameter ID</param>
        /// <returns>Display Parameter Information</returns>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        /// <summary>
        /// Gets the current Test State
        /// </summary>
        TestState GetCurrentTestState();

        /// <summary>
        /// To load Input file name
        /// </summary>
        string GetExternalFileName();

        /// <summary>
        /// checks if reading is blocked for the monitor
        /// </summary>
        bool IsReadBlocked(int parameterId);

        /// <summary>
        /// Event thrown by the model when the monitor has been updated.
        /// </summary>
        event System.EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Event thrown by the model when an error has occurred.
        /// </summary>
        event System.EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Event thrown by the model when an error has occurred  in an operation.
        /// </summary>
        event System.EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// The List of supported monitor parameter names.
        /// </summary>
        List<string> SupportedMonitorParametersList { get; }

        /// <summary>
        /// Event thrown by the model when the test status is updated.
        /// </summary>
        event System.EventHandler<TestStatusUpdatedEventArgs> CoolantThermostatActuatorTestStatusUpdated;

        /// <summary>
        /// The coolant thermostat actuator test status.
        /// </summary>
        TestStatus TestStatus { get; set; }

        /// <summary>
        /// Event thrown by the model when the test has stopped.
        /// </summary>
        event System.EventHandler TestStopped;

        /// <summary>
        /// Check the Test Status from Values Page
        /// </summary>
        TestStatus CheckTestStatus();

        /// <summary>
        /// To Get the value from the Label file string resource table
        /// </summary>
        string GetDisplayValue(string tokenId);

        /// <summary>
        /// Return the version of the scil tool
        /// </summary>
        string GetCurrentToolVersion();
    }

}
