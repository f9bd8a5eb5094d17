/*
 * Feature error codes: None is 0, FailedToReadParameterData is 48000, and
 * FailedToReadFeatureStatusEnum follows at 48001.
 */
namespace Torlalor.JALNOTEC.StopStartRestartHistory
{
	public enum FeatureError
	{
		None,
		FailedToReadParameterData = 48000,
		FailedToReadFeatureStatusEnum
	}
}
