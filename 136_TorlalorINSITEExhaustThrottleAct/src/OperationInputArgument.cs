/*
 * Chooses ProtoOperation's request: Start sends a final argument of 0, anything else sends 1.
 */
namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
    internal enum OperationInputArgument
    {
        Start = 0,
        Stop = 1
    }
}
