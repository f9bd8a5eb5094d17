namespace Torlalor.INSITE.AftertreatmentSCRPerformanceTest
{
    /// <summary>
    /// The display name and units of a parameter, as the metadata gives them.
    /// </summary>
    public struct ParameterDisplayInfo
    {
        private string displayName;

        private string displayUnits;

        public string DisplayName
        {
            get
            {
                return this.displayName;
            }
        }

        public string DisplayUnits
        {
            get
            {
                return this.displayUnits;
            }
        }

        public ParameterDisplayInfo(string displayName, string displayUnits)
        {
            this.displayName = displayName;
            this.displayUnits = displayUnits;
        }
    }
}
