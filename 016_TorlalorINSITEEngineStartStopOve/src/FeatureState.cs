/*
 * Seven feature states. Running is 0 and so is the default value.
 */
using System.Resources;

namespace Torlalor.INSITE.EngineStartStopOverride
{
	public enum FeatureState
	{
		Running,
		Stop,
		Ready,
		InProgress,
		Complete,
		Stopping,
		Stopped
	}
}
