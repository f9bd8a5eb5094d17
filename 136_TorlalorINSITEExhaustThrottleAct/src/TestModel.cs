/*
 * Reads the output dictionaries of the precondition and main operations and reduces them to the
 * single string held in operationResult, which the partial class shares. Each handler scans the
 * entries, picks a typed reply by a substring of the entry key, then decides which reply sets
 * operationResult. Voltage replies are rendered through SpnResult, and the others come from named
 * ecmResult fields. Numeric test status codes are turned into a precondition pass or fail string,
 * or into TestStatusEnum values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Torlalor.K2.Utilities.DataStructures;
using Torlalor.CNL.Common;
using Torlalor.CNL.Events;
using Torlalor.SPNManager;
using Torlalor.INSITE.Unified.Factory;
using Torlalor.K2.Unified;
using Torlalor.K2.Automation.Interfaces;
using Torlalor.K2.Automation.Factory;
using Torlalor.K2.Automation.Common;
using Torlalor.SI.Error;

namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
    public partial class TestModel
    {
        private enum OperationPrefix
        {
            Precondition = 1,
            Common = 2,
            Main = 3
        }

        /// <summary>
        /// Checks the precondition operation result.
        /// </summary>
        /// <param name="output">The output.</param>
        /// <returns>true if there are more items in the output dictionary, else, false</returns>
        private bool checkPreconditionOperationResult(Dictionary<string, object> output)
        {
            CnlEcmGetSensorSupplyVoltageDcResultSuccess itemReply = null;
            CnlEcmGetPreconditionTestStatusResultSuccess protocolModeResult = null;
            CnlServicePortUnlockR4155ResultSuccess servicePortUnlockResult = null;
            bool protocolModeInit = false;
            // For each entry only the first matching branch is taken. A later entry of the same
            // kind replaces an earlier one, and a value whose first element is not the expected
            // type leaves that reply null.
            foreach (var curItem in output)
            {
                if ((curItem.Key).Contains(INITIALIZE_STATE_SUCCESS))
                {
                    itemReply = ((IList)curItem.Value)[0] as CnlEcmGetSensorSupplyVoltageDcResultSuccess;                    
                }
                else if ((curItem.Key).Contains(PRECONDITION_STATE_SUCCESS))
                {
                    protocolModeResult = ((IList)curItem.Value)[0] as CnlEcmGetPreconditionTestStatusResultSuccess;
                }
                else if ((curItem.Key).Contains(PROTO_OPERATION_MODE_SUCCESS))
                {
                    // Only the key's presence counts here; the entry's value is never read, and
                    // the result later comes from ProtoOperation.OperationStatus.
                    protocolModeInit = true;
                }
                else if((curItem.Key).Contains(SERVICE_PORT_UNLOCK_OPERATION))
                {
                    servicePortUnlockResult = ((IList)curItem.Value)[0] as CnlServicePortUnlockR4155ResultSuccess;
                }
            }
            // These checks run in a fixed order and each overwrites operationResult. With several
            // replies present, the proto mode flag wins, then the precondition status, then the
            // unlock result, then the voltage.
            if (itemReply != null)
            {
                byte[] rawData = itemReply.sensorSupplyVoltage;
                // The voltage bytes are decoded through SpnResult, and its displayable value
                // becomes the result text.
                SpnResult spnResult = new SpnResult("620", 6, rawData);
                operationResult =  spnResult.displayableValue.ToString();
            }
            if(servicePortUnlockResult != null)
            {
                // The unlock and precondition replies both report the value stored under the
                // "result" key of their ecmResult map.
                servicePortUnlockResult.ecmResult.TryGetValue("result", out var rawData);
                operationResult = rawData.ToString();
            }
            if (protocolModeResult != null)
            {
                protocolModeResult.ecmResult.TryGetValue("result", out var rawData);
                operationResult = rawData.ToString();
            }
            if (protocolModeInit)
            {
                operationResult = ProtoOperation.OperationStatus.ToString();
            }

            return false;
        }

        /// <summary>
        /// Checks the main operation result.
        /// </summary>
        /// <param name="output">The output.</param>
        /// <returns>true if there are more items in the output dictionary, else, false</returns>
        private bool checkMainOperationResult(Dictionary<string, object> output)
        {
            CnlAtsGetStatusR5856OutputSuccess testStatusOutputResult = null;
            CnlAtsStartR5855OutputSuccess startOutputResult = null;
            CnlEcmGetSensorSupplyVoltageDcResultSuccess itemReply = null;
            CnlExhaustThrottleSpeedFeedback exhaustSpeedResult = null;
            // Keys are tested against START_OPERATION_SUCCESS, MAIN_STATE_SUCCESS,
            // TEST_STATE_SUCCESS and INITIALIZE_STATE_SUCCESS in that order, so an entry whose key
            // contains more than one of them is taken by the first.
            foreach (var curItem in output)
            {
                if ((curItem.Key).Contains(START_OPERATION_SUCCESS))
                {
                    startOutputResult = ((IList)curItem.Value)[0] as CnlAtsStartR5855OutputSuccess;
                }
                else if ((curItem.Key).Contains(MAIN_STATE_SUCCESS))
                {
                    exhaustSpeedResult = ((IList)curItem.Value)[0] as CnlExhaustThrottleSpeedFeedback;
                }
                else if ((curItem.Key).Contains(TEST_STATE_SUCCESS))
                {
                    testStatusOutputResult = ((IList)curItem.Value)[0] as CnlAtsGetStatusR5856OutputSuccess;
                }
                else if ((curItem.Key).Contains(INITIALIZE_STATE_SUCCESS))
                {
                    itemReply = ((IList)curItem.Value)[0] as CnlEcmGetSensorSupplyVoltageDcResultSuccess;
                }
            }
            // The voltage is set first, so any status, start or speed reply found afterwards
            // replaces it. Among those, a test status reply wins over a start reply, and a start
            // reply wins over the speed feedback.
            if (itemReply != null)
            {
                byte[] rawData = itemReply.sensorSupplyVoltage;
                SpnResult spnResult = new SpnResult("620", 6, rawData);
                operationResult = spnResult.displayableValue.ToString();
            }
            if (testStatusOutputResult != null)
            {
                testStatusOutputResult.ecmResult.TryGetValue("testResult", out var testResult);
                operationResult = testResult.ToString();
                // The final text depends on the "testStatus" field: int.Parse turns its text into
                // a code, and parsing throws if that text is not an integer.
                testStatusOutputResult.ecmResult.TryGetValue("testStatus", out var testStatus);
                operationResult = checkTestStatusPrecondition(int.Parse(testStatus.ToString()));
            }
            else if (startOutputResult != null)
            {
                startOutputResult.ecmResult.TryGetValue("testResult", out var testResult);
                operationResult = testResult.ToString();
                startOutputResult.ecmResult.TryGetValue("testStatus", out var testStatus);
                operationResult = checkTestStatusPrecondition(int.Parse(testStatus.ToString()));
            }
            else if(exhaustSpeedResult != null)
            {
                // The throttle speed feedback is passed on as the ToString text of its
                // "sensorFeedbackSignalExhaustThrottleSpeed" field.
                exhaustSpeedResult.ecmResult.TryGetValue("sensorFeedbackSignalExhaustThrottleSpeed", out var throttleSpeed);
                operationResult = throttleSpeed.ToString();
            }
            return false;
        }

        /// <summary>
        /// Checks the test status for precondition state.
        /// </summary>
        /// <param name="testStatus">The statusCode from test result.</param>
        /// <returns>The precondition success result if the test is in the precondition state, else, the fail result</returns>
        private string checkTestStatusPrecondition(int testStatus)
        {
            // Only an exact match with the precondition state code yields the precondition success
            // text; every other code, including unknown ones, yields the fail text.
            string returnStatus;
            if (testStatus == TEST_PRECONDIITON_STATE)
            {
                returnStatus = SUCCESS_OPERATION_RESULT_PRECONDITION;
            }
            else
            {
                returnStatus = FAIL_OPERATION_RESULT;
            }
            return returnStatus;
        }

        /// <summary>
        /// Checks the status of the test.
        /// </summary>
        /// <param name="testStatus">The statusCode from test result.</param>
        /// <returns> Test Status from the status code.</returns>
        private TestStatusEnum checkTestStatus(int testStatus)
        {
            TestStatusEnum status;
            // Each listed code maps to the TestStatusEnum member with the same number, e.g. 22
            // gives TEST_RESPONSE_FAILED. An unlisted code such as 7 gives Unknown, so no
            // undefined enum value is produced.
            switch (testStatus)
            {
                case 0:
                    status = TestStatusEnum.INACTIVE;
                    break;
                case 1:
                    status = TestStatusEnum.ACTIVE;
                    break;
                case 6:
                    status = TestStatusEnum.ENGINE_SPEED_DETECTED;
                    break;
                case 10:
                    status = TestStatusEnum.FAULT_CONDITIONS_DETECTED;
                    break;
                case 13:
                    status = TestStatusEnum.BATTERY_VOLTAGE_LOW;
                    break;
                case 21:
                    status = TestStatusEnum.TEST_PASS;
                    break;
                case 22:
                    status = TestStatusEnum.TEST_RESPONSE_FAILED;
                    break;
                case 23:
                    status = TestStatusEnum.TEST_OVERSHOOT_FAILED;
                    break;
                case 24:
                    status = TestStatusEnum.TEST_STABILITY_FAILED;
                    break;
                default: 
                    status = TestStatusEnum.Unknown;
                    break;
            }
            return status;
        }
    }
}
