/*
 * Lists this feature's error codes, with zero meaning no error.
 */
namespace Torlalor.INSITE.FuelInjectorControlReset
{
    public enum FeatureError
    {
        None = 0,
        FailedToReadParameterData = 48000,
        FailedToReadFeatureStatusEnum = 48001
    }
}
