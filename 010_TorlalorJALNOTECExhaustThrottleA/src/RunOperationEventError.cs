/*
 * Tells a failed operation start apart from a failed read.
 */
namespace Torlalor.JALNOTEC.ExhaustThrottleAutoZeroTest
{
    public enum RunOperationEventError
    {
        StartOperationFailed,
        ReadOperationFailed
    }
}
