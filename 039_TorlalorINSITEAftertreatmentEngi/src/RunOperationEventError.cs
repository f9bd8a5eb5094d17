/*
 * Byte codes that tell whether a start or a read operation failed.
 */
namespace Torlalor.INSITE.AftertreatmentEngineOutNOxSensorTest
{
	public enum RunOperationEventError : byte
	{
		StartOperationFailed,
		ReadOperationFailed
	}
}
