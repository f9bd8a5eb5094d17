namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45.MetadataProviders
{
    /// <summary>
    /// System types of the metadata database (SYSTEM_INFO.SYSTEM_TYPE).
    /// </summary>
    internal static class SystemTypes
    {
        public const int NoModule = 0;
        public const int EngineType = 1;
        public const int BaseEngineType = 2;
        public const int AftertreatmentControlModuleType = 3;
    }

    /// <summary>
    /// Product ids of the metadata database (SYSTEM_INFO.PRODUCT_ID) that the lookups name.
    /// </summary>
    internal static class ProductIdTypes
    {
        public const string QSmArtec2Acm = "QSM-ARTEC2-ACM";
        public const string QSk19Ose3Acm = "QSK19-OSE3-ACM";
    }
}
