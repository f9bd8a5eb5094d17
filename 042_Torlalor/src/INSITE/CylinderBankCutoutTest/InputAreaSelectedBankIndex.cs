/*
 * Fixed input-area indexes: the deactivate entry is 0, mask override is 3.
 */
namespace Torlalor.INSITE.CylinderBankCutoutTest;

public enum InputAreaSelectedBankIndex
{
	DeactivateBank_Index = 0,
	MaskOverrideBank_Index = 3
}
