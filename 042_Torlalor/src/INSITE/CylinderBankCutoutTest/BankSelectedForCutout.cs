/*
 * Bank choices passed to StartTest and StopTest, implicitly numbered 0 to 3.
 */
namespace Torlalor.INSITE.CylinderBankCutoutTest;

public enum BankSelectedForCutout
{
	Deactivate_Bank,
	Bank_1,
	Bank_2,
	White_Smoke
}
