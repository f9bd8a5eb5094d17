/*
 * Byte status codes: 0 to 9 for test outcomes, and 99 for an initiated operation.
 */
namespace Torlalor.INSITE.AftertreatmentEngineOutNOxSensorTest
{
    public enum TestStatus : byte
    {
        Inactive = 0,
        Active = 1,
        NOxSensorNoCommunication = 2,
        EngineRunning = 3,
        NOxSensorPowerOutOfRange = 4,
        NOxSensorHeaterFailure = 5,
        NOxSensorStabilityFailure = 6,
        NOxSensorAccuracyFailure = 7,
        NOxSensorFMIFailure = 8,
        NOxSensorTestPassed = 9,
        TestOperationInitiated = 99,
        /// <summary>
        /// Unknown takes byte.MaxValue, 255, the largest value the underlying type allows.
        /// </summary>
        Unknown = byte.MaxValue
    }
}
