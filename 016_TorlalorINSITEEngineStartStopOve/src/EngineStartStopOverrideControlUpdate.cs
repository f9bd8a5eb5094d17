/*
 * Lists the kinds of control update. Status is 0 and Unknown, declared last, is 7.
 */
namespace Torlalor.INSITE.EngineStartStopOverride
{
	public enum EngineStartStopOverrideControlUpdate
	{
		Status,
		EngineStartStopOverrideState,
		EngineRunningTimeRemaining,
		MessageBox,
		InitiateGrid,
		OperatorIntent,
		EngineSpeed,
		Unknown
	}
}
