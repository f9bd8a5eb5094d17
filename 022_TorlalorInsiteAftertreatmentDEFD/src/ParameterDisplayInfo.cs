namespace Torlalor.Insite.AftertreatmentDEFDoserAirValveOverrideTest
{
    /// <summary>
    /// The name and units a parameter is shown with.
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
