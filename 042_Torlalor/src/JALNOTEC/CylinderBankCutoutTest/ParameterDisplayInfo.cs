namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    /// <summary>
    /// This struct hold the data needed to display sensor parameters.
    /// </summary>
    public struct ParameterDisplayInfo
    {
        /// <summary>
        /// backing field fo display name.
        /// </summary>
        private string displayName;

        /// <summary>
        /// backing field fo display units.
        /// </summary>
        private string displayUnits;

        /// <summary>
        /// backing field fo display value.
        /// </summary>
        private string displayValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterDisplayInfo"/> struct.
        /// </summary>
        /// <param name="displayName">Name to display.</param>
        /// <param name="displayUnits">Units to display.</param>
        /// <param name="displayValue">value to display.</param>
        public ParameterDisplayInfo(string displayName, string displayUnits, string displayValue)
        {
            // A struct constructor in this C# version must assign every field before it returns,
            // so all three are set here.
            this.displayName = displayName;
            this.displayUnits = displayUnits;
            this.displayValue = displayValue;
        }

        /// <summary>
        /// Gets the display name of a sensor.
        /// </summary>
        public string DisplayName
        {
            get
            {
                // The properties are get-only, so a value never changes after construction. A
                // default instance of the struct returns null for all three.
                return this.displayName;
            }
        }

        /// <summary>
        /// Gets the sensor units.
        /// </summary>
        public string DisplayUnits
        {
            get
            {
                return this.displayUnits;
            }
        }

        /// <summary>
        /// Gets the sensor values.
        /// </summary>
        public string DisplayValue
        {
            get
            {
                return this.displayValue;
            }
        }
    }
}
