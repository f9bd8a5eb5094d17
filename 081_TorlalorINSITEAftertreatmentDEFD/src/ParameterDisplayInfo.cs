namespace Torlalor.INSITE.AftertreatmentDEFDoserAccuracyTest
{
    /// <summary>
    /// The display name and units of a parameter, as the metadata gives them.
    /// </summary>
    public struct ParameterDisplayInfo
    {
        public ParameterDisplayInfo(string displayName, string displayUnits)
        {
            DisplayName = displayName;
            DisplayUnits = displayUnits;
        }

        public string DisplayName { get; private set; }

        public string DisplayUnits { get; private set; }
    }
}
