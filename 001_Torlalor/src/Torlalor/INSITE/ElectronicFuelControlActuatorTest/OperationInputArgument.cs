/*
 * Internal enum naming the two operation inputs, start and stop.
 */
#nullable enable
namespace Torlalor.INSITE.ElectronicFuelControlActuatorTest;

internal enum OperationInputArgument
{
    Start,
    Stop,
}
