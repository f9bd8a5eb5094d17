/*
 * States returned by StartTest, StopTest and GetCurrentTestState, implicitly numbered 0 to 4.
 */
namespace Torlalor.INSITE.CylinderBankCutoutTest;

public enum TestState
{
	Initialize,
	Precondition,
	Running,
	Stopped,
	OperationFailed
}
