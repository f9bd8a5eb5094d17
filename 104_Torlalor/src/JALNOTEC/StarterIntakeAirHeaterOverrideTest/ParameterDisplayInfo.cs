namespace Torlalor.JALNOTEC.StarterIntakeAirHeaterOverrideTest
{
    /// <summary>
    /// Defines the <see cref="ParameterDisplayInfo" />
    /// </summary>
    public struct ParameterDisplayInfo
    {
        /// <summary>
        /// The displayName
        /// </summary>
        private string m_displayName;
        /// <summary>
        /// The displayUnits
        /// </summary>
        private string m_displayUnits;

        /// <summary>
        /// Gets the value of Display Name
        /// </summary>
        public string DisplayName
        {
            get
            {
                return m_displayName;
            }
        }

        /// <summary>
        /// Gets the value of Display Units
        /// </summary>
        public string DisplayUnits
        {
            get
            {
                return m_displayUnits;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterDisplayInfo"/> struct.
        /// </summary>
        /// <param name="displayName">The displayName<see cref="string"/></param>
        /// <param name="displayUnits">The displayUnits<see cref="string"/></param>
        public ParameterDisplayInfo(string displayName, string displayUnits)
        {
            m_displayName = displayName;
            m_displayUnits = displayUnits;
        }
    }
}
