namespace Torlalor.INSITE.AftertreatmentDPFRestrictionTest
{
    /// <summary>
    /// The names of the filter conditions the model's SetFilterCondition takes.
    /// </summary>
    internal static class StringConstants
    {
        public const string Default = "Default";

        public const string Clean = "Clean";

        public const string Light = "Light";

        public const string HeavyNotFull = "Heavy Not Full";

        public const string HeavyFull = "Heavy Full";
    }
}
