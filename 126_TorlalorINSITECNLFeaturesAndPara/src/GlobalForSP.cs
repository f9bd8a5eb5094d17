namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM
{
    /// <summary>
    /// Values shared by the data object model's elements.
    /// </summary>
    public static class GlobalForSP
    {
        /// <summary>The enum value of a display value that is not in the enumeration.</summary>
        public const double BAD_VALUE = double.MaxValue;
    }
}
