/*
 * Operation input values: zero requests a start, one requests a stop.
 */
namespace Torlalor.INSITE.IntakeThrottleActuatorTest
{
    internal enum OperationInputArgument
    {
        Start = 0,
        Stop = 1
    }
}
