/*
 * Error codes stored as ushort: None is 0, and the others are explicit, non-sequential values.
 */
namespace Torlalor.INSITE.AftertreatmentEngineOutNOxSensorTest
{
    public enum TestError : ushort
    {
        None = 0,
        FailedToReadParameterData = 48000,
        FailedToReadTestStatusEnum = 48001,
        StopOperationFailed = 15047
    }
}
