/*
 * Tells which operation failed, start or stop, when reporting errors.
 */
namespace Torlalor.INSITE.CylinderBankCutoutTest;

public enum RunOperationEventError
{
	StartOperationFailed,
	StopOperationFailed
}
