/*
 * Error codes for feature failures; only None is zero, the rest start at 48000.
 */
using System.Runtime.CompilerServices;

#nullable enable
namespace Torlalor.INSITE.AlternatorFeedbackMonitorVer2
{
	public enum FeatureError
	{
		None,
		FailedToReadParameterData = 48000,
		/// <summary>
		/// Implicitly 48001.
		/// </summary>
		FailedToReadFeatureStatusEnum
	}
}
