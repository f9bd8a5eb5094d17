/*
 * Start or stop argument passed to an operation.
 */
namespace Torlalor.JALNOTEC.ExhaustThrottleHysteresisTest
{
	internal enum OperationInputArgument
	{
		Start,
		Stop
	}
}
