namespace Torlalor.JALNOTEC.WastegateControlValveOverrideTest
{
    /// <summary>
    /// How a parameter is shown: its display name and unit, as the metadata gives them.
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

    /// <summary>
    /// A fault code the ECM holds: its code, its count and whether it is active ("1"), as text.
    /// </summary>
    public struct ECMFaultInfo
    {
        public string FaultCode { get; set; }

        public string FaultCounts { get; set; }

        public string FaultActive { get; set; }
    }
}
