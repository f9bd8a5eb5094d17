namespace Torlalor.INSITE.AftertreatmentDPFRestrictionTest
{
    /// <summary>
    /// The filter conditions as the ECM numbers them: the value of the filter condition argument
    /// (FilterCondtionToken) of the test's operation.
    /// </summary>
    internal enum AftertreatmentConstants
    {
        DEFAULT_DEFAULT = 0,
        CLEAN = 1,
        LIGHT = 2,
        HEAVY_NOT_FULL = 3,
        HEAVY_FULL = 4
    }
}
