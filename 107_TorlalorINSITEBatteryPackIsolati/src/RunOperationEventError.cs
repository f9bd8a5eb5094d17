namespace Torlalor.INSITE.BatteryPackIsolationReset
{
	/// <summary>
	/// Errors raised while starting or stopping the operation
	/// </summary>
	public enum RunOperationEventError
	{
		/// <summary>
		/// When the operation could not be started
		/// </summary>
		StartOperationFailed = 0,

		/// <summary>
		/// When the operation could not be stopped
		/// </summary>
		StopOperationFailed = 1,
	}
}
