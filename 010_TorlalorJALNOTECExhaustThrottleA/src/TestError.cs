/*
 * Error codes for the test; None is zero, the enum default.
 */
namespace Torlalor.JALNOTEC.ExhaustThrottleAutoZeroTest
{
    public enum TestError
    {
        None = 0,
        FailedToReadParameterData = 48000,
        FailedToReadTestStatusEnum = 48001,   
        StopOperationFailed = 15047
    }
}
