/*
 * Results of CheckPreconditionForDeactivateCutout; numbering skips 2, unlike the mask-override
 * status.
 */
namespace Torlalor.INSITE.CylinderBankCutoutTest;

public enum CylinderCutoutDeactivateTestStatus
{
	INACTIVE = 0,
	ACTIVE = 1,
	ECMFAULTS = 3,
	Unknown = 255
}
