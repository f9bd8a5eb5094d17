namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures
{
    /// <summary>
    /// Structure containing the value information for a token.
    /// </summary>
    public struct TokenValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TokenValue"/> structure.
        /// </summary>
        /// <param name="rawValue">The raw value.</param>
        /// <param name="displayValue">The display value.</param>
        /// <param name="unit">The unit.</param>
        public TokenValue(string rawValue, string displayValue, string unit)
        {
            // TokenValue is a mutable struct, so assigning it or passing it as an argument copies
            // it. Setting a property on a copy, such as one read out of a collection, leaves the
            // stored value unchanged.
            RawValue = rawValue;
            DisplayValue = displayValue;
            Unit = unit;
        }

        /// <summary>
        /// Gets or sets the raw value.
        /// </summary>
        public string RawValue { get; set; }

        /// <summary>
        /// Gets or sets the display value.
        /// </summary>
        public string DisplayValue { get; set; }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        public string Unit { get; set; }
    }
}
