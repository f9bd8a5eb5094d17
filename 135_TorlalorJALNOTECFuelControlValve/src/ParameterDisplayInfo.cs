namespace Torlalor.JALNOTEC.FuelControlValveTest
{
    /// <summary>
    /// Display name and units of a monitored parameter, as the metadata gives them.
    /// </summary>
    public struct ParameterDisplayInfo
    {
        public ParameterDisplayInfo(string displayName, string displayUnit)
        {
            this.DisplayName = displayName;
            this.DisplayUnit = displayUnit;
        }

        public string DisplayName { get; private set; }

        public string DisplayUnit { get; private set; }
    }
}
