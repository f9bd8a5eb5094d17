namespace Torlalor.INSITE.AFTParticulateMatterSensorRegenII
{
    /// <summary>
    /// Data structure for holding information about a parameter that may be required
    /// by the consumer of the feature.
    /// </summary>
    public struct ParameterDisplayInfo
    {
        /// <summary>
        /// Gets the display name of the parameter.
        /// </summary>
        public string DisplayName { get; }

        /// <summary>
        /// Gets the units of the parameter to be displayed with its value.
        /// </summary>
        public string DisplayUnits { get; }

        /// <summary>
        /// Initializes a new instance of the ParameterDisplayInfo class.
        /// </summary>
        /// <param name="displayName">The display name of the parameter.</param>
        /// <param name="displayUnits">The units of the parameter.</param>
        public ParameterDisplayInfo(string displayName, string displayUnits)
        {
            // Both properties are read-only, so the struct cannot change after construction. A
            // default instance has both set to null.
            DisplayName = displayName;
            DisplayUnits = displayUnits;
        }
    }
}
