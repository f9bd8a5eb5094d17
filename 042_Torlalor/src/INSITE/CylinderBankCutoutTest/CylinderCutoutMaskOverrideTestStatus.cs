/*
 * Results of CheckPreconditionForMaskCutout; values match the deactivate status where names
 * overlap.
 */
namespace Torlalor.INSITE.CylinderBankCutoutTest;

public enum CylinderCutoutMaskOverrideTestStatus
{
	INACTIVE = 0,
	ACTIVE = 1,
	MACHINEINTERLOCK = 2,
	ECMFAULTS = 3,
	NOENGINESPEED = 7,
	Unknown = 255
}
