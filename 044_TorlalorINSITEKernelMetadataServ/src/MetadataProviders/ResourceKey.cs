namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders
{
    /// <summary>
    /// The XML resource files of the metadata; ArrayResource to UsagesResource are the indexes of
    /// their file names in XMLMetadataProvider.XMLResourceNames.
    /// </summary>
    internal enum ResourceKey
    {
        ArrayResource = 1,
        CommonParameterAttributesResource = 2,
        FeatureResource = 3,
        ParameterResource = 4,
        ParameterDisplayNameValueMappingResource = 5,
        ParameterResourceAttributesResource = 6,
        ServicesResource = 7,
        UnitsResource = 8,
        UsagesResource = 9,
        StringResources = 10
    }
}
