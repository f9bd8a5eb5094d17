/*
 * Parameter identifiers kept as decimal text to match MonitorUpdatedEventArgs.ParameterId;
 * StatusToken has the same value as the feature status token.
 */
namespace Torlalor.INSITE.FuelOrTimingSystemTableReset
{
    public static class ResetTokens
    {
        public const string FuelOrTimingSystemTableResetEnable = "16825060";
        public const string FuelOrTimingSystemTableResetUserSelectable = "16825075";
        public const string FuelOrTimingSystemTableResetFeatureStatus = "16826041";

        public const int ReplacementTypeToken = 16825802;
        public const string StatusToken = "16826041";
    }
}
