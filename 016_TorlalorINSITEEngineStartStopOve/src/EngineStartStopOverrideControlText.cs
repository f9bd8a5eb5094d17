/*
 * Lists the control's twenty-one text keys, Name through OkButtonText. With no values set, they
 * take 0 to 20 in order.
 */
namespace Torlalor.INSITE.EngineStartStopOverride
{
	public enum EngineStartStopOverrideControlText
	{
		Name,
		Title,
		Subtitle,
		Instructions,
		Status,
		Start,
		Stop,
		EngineNotRunning,
		StopMessage,
		EngineStartStopState,
		EngineRunningTimeZero,
		EngineRunningTimeRemaining,
		Help,
		InstructionBox,
		Monitors,
		Show,
		Value,
		Unit,
		Active,
		Inactive,
		OkButtonText
	}
}
