/*
 * Internal start or stop argument; Start is 0, Stop is 1.
 */
namespace Torlalor.INSITE.CylinderBankCutoutTest;

internal enum OperationInputArgument
{
	Start,
	Stop
}
