/*
 * Module state; Good is 0, and the other three match NotAccepted_RomBoot_Seeded_FootPrint.
 */
namespace Torlalor.INSITE.AddIns.CSS.Helper;

public enum ModuleState
{
	Good,
	RomBoot,
	FootPrint,
	Seed
}
