/*
 * Error codes, with None as zero and two fixed codes.
 */
namespace Torlalor.JALNOTEC.ExhaustThrottleHysteresisTest
{
	public enum TestError
	{
		None = 0,
		FailedToReadTestStatusEnum = 48001,
		StopOperationFailed = 15047
	}
}
