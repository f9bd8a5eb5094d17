namespace Torlalor.INSITE.AftertreatmentSCRSystemTest
{
    /// <summary>
    /// Parameter display info structure.
    /// </summary>
    public struct ParameterDisplayInfo
    {
        /// <summary>
        /// Values are fixed at construction. default(ParameterDisplayInfo) or new
        /// ParameterDisplayInfo() leaves DisplayName and DisplayUnits null.
        /// </summary>
        private string m_displayName;
        private string m_displayUnits;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterDisplayInfo"/> class.
        /// </summary>
        /// <param name="displayName">Display name.</param>
        /// <param name="displayUnits">Display units.</param>
        public ParameterDisplayInfo(string displayName, string displayUnits)
        {
            m_displayName = displayName;
            m_displayUnits = displayUnits;
        }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <value>
        /// The name of the display.
        /// </value>
        public string DisplayName
        {
            get { return m_displayName; }
        }

        /// <summary>
        /// Gets the display units.
        /// </summary>
        /// <value>
        /// The display units.
        /// </value>
        public string DisplayUnits
        {
            get { return m_displayUnits; }
        }
    }
}
