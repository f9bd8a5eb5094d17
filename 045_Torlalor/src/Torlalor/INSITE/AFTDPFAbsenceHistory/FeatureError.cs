/*
 * Feature error codes: None is zero, and the two read failures take consecutive codes starting at
 * 48000.
 */
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.CNL.Errors;
using ECMSERVICESAPILib;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.AFTDPFAbsenceHistory
{
    public enum FeatureError
    {
        None = 0,
        FailedToReadParameterData = 48000,
        FailedToReadFeatureStatusEnum = 48001
    }
}
