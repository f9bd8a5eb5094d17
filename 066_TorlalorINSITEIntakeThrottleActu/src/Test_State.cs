using System;

namespace Torlalor.INSITE.IntakeThrottleActuatorTest
{
    /// <summary>
    /// Defines possible Test states.
    /// </summary> 
    public enum TestState
    {
        /// <summary>
        /// State tracked on the model side, separate from the status values reported for the test.
        /// </summary>
        Initialize,
        Precondition,
        Running,
        Stopped,
        /// <summary>
        /// OperationFailed, InvalidAppState and InvalidArg are failure outcomes that StartTest and
        /// StopTest can return.
        /// </summary>
        OperationFailed,
        InvalidAppState,
        InvalidArg
    }

    /// <summary>
    /// Defines possible Test Status Enum values.
    /// </summary>
    public enum TestStatusEnum
    {
        /// <summary>
        /// Values for TestStatusEnum are numeric status codes, so each member must keep its exact
        /// number; the gaps between values are intentional.
        /// </summary>
        INACTIVE = 0x00,
        ACTIVE = 0x01,
        /* engine speed above threshold during Test Preparation */
        ENGINE_SPEED_DETECTED = 0x06,
        /* fault conditions detected prior to test start */
        FAULT_CONDITIONS_DETECTED = 0x0A,
        /* Battery voltage is low. Test can't continue safely */
        BATTERY_VOLTAGE_LOW = 0x0D,
        /* Test Pass */
        TEST_PASS = 0x15,
        /* Test Failed because of Response time exceeded the upper limits.*/
        TEST_RESPONSE_FAILED = 0x16,
        /* Test Failed because of Over shoot exceeded the upper limits.*/
        TEST_OVERSHOOT_FAILED = 0x17,
        /* Test Failed because of Stability exceeded the upper limits.*/
        TEST_STABILITY_FAILED = 0x18,
        /// <summary>
        /// Fallback used when the reported status matches none of the listed codes.
        /// </summary>
        Unknown = 0xFF
    }
}
