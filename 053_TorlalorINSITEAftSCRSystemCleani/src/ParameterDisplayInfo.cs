namespace Torlalor.INSITE.AftSCRSystemCleaningTest
{
    /// <summary>
    /// Display name and units of a monitored parameter, as the metadata gives them.
    /// </summary>
    public struct ParameterDisplayInfo
    {
        private readonly string displayName;

        private readonly string displayUnits;

        public ParameterDisplayInfo(string displayName, string displayUnits)
        {
            this.displayName = displayName;
            this.displayUnits = displayUnits;
        }

        public string DisplayName
        {
            get { return this.displayName; }
        }

        public string DisplayUnit
        {
            get { return this.displayUnits; }
        }
    }
}
