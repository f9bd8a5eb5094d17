namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>
    /// The XML resource files of the metadata, numbered in the order of their file names
    /// (ArrayDescriptions.xml ... UsagesDescriptions.xml); 0 is no file.
    /// </summary>
    public enum ResourceKey
    {
        None = 0,
        ArrayResource = 1,
        CommonParameterAttributesResource = 2,
        FeatureResource = 3,
        ParameterResource = 4,
        ParameterDisplayNameValueMappingResource = 5,
        ParameterResourceAttributesResource = 6,
        StringResources = 7,
        UnitsResource = 8,
        UsagesResource = 9,
        /// <summary>The localized display values of the enumerations.</summary>
        ENUM_LOCALIZATION = 10
    }
}
