/*
 * Feature error codes; None is zero, failures are numbered from 48000.
 */
namespace Torlalor.INSITE.VehicleRange
{
    public enum FeatureError
    {
        None = 0,
        FailedToReadParameterData = 48000,
        FailedToReadFeatureStatusEnum = 48001
    }
}
