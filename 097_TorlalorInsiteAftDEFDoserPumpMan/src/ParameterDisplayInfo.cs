namespace Torlalor.Insite.AftDEFDoserPumpManualOverrideTest
{
    /// <summary>
    /// ParameterDisplayInfo - this method is referenced by the Test events handlers
    /// </summary>
    public struct ParameterDisplayInfo
    {
        #region PRIVATE VARIABLES
        /// <summary>
        /// Fields are only set in the constructor, so each value is fixed once created.
        /// </summary>
        private string displayName;
        private string displayUnit;
        #endregion

        #region PUBLIC VARIABLES
        /// <summary>
        /// DisplayName Property
        /// </summary>
        public string DisplayName
        {
            // A default-constructed struct returns null for both names.
            get { return displayName; }
        }

        /// <summary>
        /// DisplayUnit property
        /// </summary>
        public string DisplayUnit
        {
            get { return displayUnit; }
        }
        #endregion

        /// <summary>
        /// Constructor for ParameterDisplayInfo class
        /// </summary>
        /// <param name="displayName">Parameter name</param>
        /// <param name="displayUnits">Parameter unit</param>
        public ParameterDisplayInfo(string displayName, string displayUnits)
        {
            // Both strings are stored unchecked; null names or units pass through to the display.
            this.displayName = displayName;
            this.displayUnit = displayUnits;
        }
    }
}
