namespace TIS.ParserMetadata
{
    /// <summary>
    /// Unit families of the metadata: 0 is no family; the values of every other family are numbers.
    /// </summary>
    internal static class UnitFamily
    {
        public const int NotDefinedId = 0;

        public static bool IsNumeric(int unitFamilyId)
        {
            return unitFamilyId > NotDefinedId;
        }
    }

    /// <summary>
    /// Enumerated states: a value with an enumeration (id above 0) is a number shown as a named state.
    /// </summary>
    internal static class EnumeratedState
    {
        public static bool IsNumeric(int enumerationId)
        {
            return enumerationId > 0;
        }
    }

    /// <summary>
    /// The unit ids of values that have no unit of measure.
    /// </summary>
    internal static class TISProperties
    {
        public const int UnitNotDefinedId = 0;
        public const int StringUnitId = -1;
        public const int EnumerationSetUnitId = -2;
    }

    /// <summary>
    /// The unit system the values are shown in; SI unless the tool sets another.
    /// </summary>
    internal static class PackageConfiguration
    {
        public static string Units { get; set; } = Torlalor.INSITE.Kernel.MetadataServices.MetadataProvider.TT5service.SICodes;
    }
}
