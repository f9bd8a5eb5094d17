namespace Torlalor.JALNOTEC.HPCRFuelPumpPerformanceTest
{
    /// <summary>
    /// A parameter's display name and unit, from the metadata.
    /// </summary>
    public struct ParameterDisplayInfo
    {
        public ParameterDisplayInfo(string displayName, string displayUnit)
        {
            DisplayName = displayName;
            DisplayUnit = displayUnit;
        }

        public string DisplayName { get; private set; }

        public string DisplayUnit { get; private set; }
    }
}
