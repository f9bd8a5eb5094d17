namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures
{
    /// <summary>
    /// Structure containing the limit value information for a token.
    /// </summary>
    public struct TokenLimitValue
    {
        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        public string MinValue { get; set; }

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        public string MaxValue { get; set; }

        /// <summary>
        /// Gets or sets the maximum value parameter identifier.
        /// </summary>
        public int MaxValueParameterID { get; set; }
        
        /// <summary>
        /// Gets or sets the minimum value parameter identifier.
        /// </summary>
        public int MinValueParameterID { get; set; }
        
        /// <summary>
        /// Gets or sets the raw value of the original lower limit.
        /// </summary>
        public string RawMinValueForLimit { get; set; }
        
        /// <summary>
        /// Gets or sets the raw value of the original upper limit.
        /// </summary>
        public string RawMaxValueForLimit { get; set; }
    }
}
