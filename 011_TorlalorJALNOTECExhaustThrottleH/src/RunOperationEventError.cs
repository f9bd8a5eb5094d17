/*
 * Which operation failed, with explicit values 0 and 1.
 */
namespace Torlalor.JALNOTEC.ExhaustThrottleHysteresisTest
{
	public enum RunOperationEventError
	{
		StartOperationFailed = 0,
		ReadOperationFailed = 1,
	}
}
