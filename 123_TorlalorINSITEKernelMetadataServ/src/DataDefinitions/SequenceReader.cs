namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
    /// <summary>
    /// Resolves the configuration parameters named in the array metadata through the configuration
    /// metadata that the metadata provider was given.
    /// </summary>
    internal static class SequenceReader
    {
        internal static IConfigMetadataProvider ConfigMetadataProvider { get; set; }

        /// <summary>The id of a configuration parameter; 0 when it is unknown or no configuration is loaded.</summary>
        public static int GetConfigParameterId(string configParameter)
        {
            return ConfigMetadataProvider != null ? ConfigMetadataProvider.GetParameterId(configParameter) : 0;
        }
    }
}
