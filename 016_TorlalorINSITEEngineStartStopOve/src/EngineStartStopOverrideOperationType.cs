namespace Torlalor.INSITE.EngineStartStopOverride
{
	/// <summary>
	/// The operations the feature writes to the operation log, by name.
	/// </summary>
	public enum EngineStartStopOverrideOperationType
	{
		StartOverrideRequest,
		StopOverrideRequest
	}
}
