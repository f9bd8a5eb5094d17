namespace Torlalor.INSITE.CNL.FeaturesAndParametersDataOM.Helper.Structures
{
    /// <summary>
    /// Portion ID of the parameter that controls the parameter within the feature.
    /// </summary>
    public struct FeatureExclusivityInfo
    {
        /// <summary>
        /// Source parameter id of the feature control
        /// </summary>
        public int SourceParameter1Id
        {
            // In a default instance all IDs are 0, so a 0 here cannot be told apart from an ID
            // that was never assigned.
            get;
            set;
        }

        /// <summary>
        /// Source parameter id of the feature control
        /// </summary>
        public int SourceParameter2Id
        {
            get;
            set;
        }

        /// <summary>
        /// Affected parameter id withing the feature control
        /// </summary>
        public int ConfigParameter1Id
        {
            // The two config IDs pair with the two source IDs by number.
            get;
            set;
        }

        /// <summary>
        /// Affected parameter id withing the feature control
        /// </summary>
        public int ConfigParameter2Id
        {
            get;
            set;
        }
    }
}
