/*
 * Feature error codes: None is zero, read failures are numbered from 48000.
 */
namespace Torlalor.INSITE.AFTHistoryVer2
{
    public enum FeatureError
    {
        None = 0,
        FailedToReadParameterData = 48000,
        FailedToReadFeatureStatusEnum = 48001,
    }

}
