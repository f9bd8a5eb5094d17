/*
 * Records whether starting or stopping an operation failed.
 */
using System.Runtime.CompilerServices;

#nullable enable
namespace Torlalor.INSITE.AlternatorFeedbackMonitorVer2
{
	public enum RunOperationEventError
	{
		StartOperationFailed,
		StopOperationFailed
	}
}
