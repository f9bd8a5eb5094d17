/*
 * Two-valued support flag: NotSupported is 0, Supported is 1.
 */
namespace Torlalor.INSITE.CylinderBankCutoutTest;

public enum TestSupport
{
	NotSupported,
	Supported
}
