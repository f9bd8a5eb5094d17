/*
 * Identifies which run operation failed, start or stop; StartOperationFailed is 0.
 */
namespace Torlalor.JALNOTEC.StopStartRestartHistory
{
	public enum RunOperationEventError
	{
		StartOperationFailed,
		StopOperationFailed
	}
}
