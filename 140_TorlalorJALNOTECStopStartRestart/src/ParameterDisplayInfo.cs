namespace Torlalor.JALNOTEC.StopStartRestartHistory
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
}
