/*
 * Codes that tell a failed operation start, zero, from a failed read, one.
 */
namespace Torlalor.INSITE.IntakeThrottleActuatorTest
{
    public enum RunOperationEventError
    {
        StartOperationFailed = 0,
        ReadOperationFailed = 1
    }
}
