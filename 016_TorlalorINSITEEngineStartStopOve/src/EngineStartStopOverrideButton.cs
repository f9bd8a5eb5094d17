/*
 * Two button choices for the override: Stop is 0, Start is 1.
 */
namespace Torlalor.INSITE.EngineStartStopOverride
{
	public enum EngineStartStopOverrideButton
	{
		Stop,
		Start
	}
}
