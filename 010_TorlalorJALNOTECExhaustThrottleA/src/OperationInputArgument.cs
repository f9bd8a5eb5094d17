/*
 * Numeric input values that select start (0) or stop (1).
 */
namespace Torlalor.JALNOTEC.ExhaustThrottleAutoZeroTest
{
    enum OperationInputArgument
    {
        Start = 0,
        Stop = 1
    }
}
