using System;

namespace Torlalor.JALNOTEC.KnockCountReset
{
    /// <summary>
    /// Enum type for the reset features available on the ECM.
    /// </summary>
    public enum EnabledFeature
    {
        /// <summary>
        /// Values 1 to 7 describe which reset features the connected module supports.
        /// </summary>
        OnlyKnockCountResetEnabled = 1,
        OnlyKnockDerateResetEnabled = 2,
        OnlyHeavyKnockDerateCountResetEnabled = 3,
        FeatureNotSupported = 4,
        /// <summary>
        /// Knock derate reset is turned off.
        /// </summary>
        KnockDerateResetDisable = 5,
        KnockCountAndKnockHDCountEnable = 6,
        KnockCountAndKnockHDCountDisable = 7,
        /// <summary>
        /// Set to 255, away from the feature values, and means support could not be determined.
        /// </summary>
        Unknown = 255,
    }
}
