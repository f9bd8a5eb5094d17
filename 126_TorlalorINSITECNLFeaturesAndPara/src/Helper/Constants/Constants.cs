namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Constants
{
    /// <summary>
    /// Keys of a module's identification (its source section).
    /// </summary>
    public static class Constants
    {
        public const string BIN_PARTNUMBER = "BinPartNumber";
        public const string ECM_BASE_PART_NUMBER = "EcmBasePartNumber";
        public const string RETAIL_NAME = "RetailName";
        public const string ECM_MARKETING_NAME = "EcmMarketingName";
    }

    /// <summary>
    /// The separator of a full name (Feature.SubFeature.Parameter) and its escaped form in a name.
    /// </summary>
    public static class FullNameConstants
    {
        public const string SubfeatureEscapeChar = ".";
        public const string EscapedSubfeatureEscapeChar = "\\.";
    }
}
