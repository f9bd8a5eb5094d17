/*
 * Plain active or inactive status; Unknown is byte.MaxValue, 255, as elsewhere.
 */
namespace Torlalor.INSITE.CylinderBankCutoutTest;

public enum TestStatus
{
	INACTIVE = 0,
	ACTIVE = 1,
	Unknown = byte.MaxValue
}
