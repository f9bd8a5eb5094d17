/*
 * Error codes for the feature: None is zero, and every other member carries an explicit fixed
 * value rather than an ordinal.
 */
namespace Torlalor.INSITE.HPCR_InjectorSetup
{
    public enum FeatureError
    {
        None = 0,
        FailedToReadParameterData = 0x0000BB80,
        FailedToReadFeatureStatusEnum = 0x0000BB81,
        FailedToLoadLicense = 0x00009F08,
        InvalidLicense = 0x00009F09,
        FailedToCheckLicense = 0x00009F0A
    }
}
