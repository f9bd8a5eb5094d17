/*
 * Test error codes; None is 0, the failures are 48000 and 48001.
 */
namespace Torlalor.INSITE.CylinderBankCutoutTest;

public enum TestError
{
	None = 0,
	FailedToReadParameterData = 48000,
	FailedToReadTestStatusEnum = 48001
}
