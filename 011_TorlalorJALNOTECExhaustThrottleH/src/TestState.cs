/*
 * Test lifecycle states, numbered 0 to 5 in order.
 */
namespace Torlalor.JALNOTEC.ExhaustThrottleHysteresisTest
{
	public enum TestState
	{
		Initialize,
		Precondition,
		Running,
		Stopped,
		OperationFailed,
		InvalidAppState
	}
}
