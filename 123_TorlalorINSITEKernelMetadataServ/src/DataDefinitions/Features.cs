namespace Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions
{
    /// <summary>
    /// How a feature is detected in an ECU (a feature definition's DetectType), in the order of
    /// FeatureDefinitions' code table.
    /// </summary>
    internal static class Features
    {
        public const int InternalETInterrogate = 0;
        public const int AlwaysAvailable = 1;
        public const int AutoDetectable = 2;
        public const int AvailableEquipmentDetection = 3;
        public const int EngineData = 4;
        public const int SecuritySeedResponse = 5;
        public const int UserSelectable = 6;
        public const int ProtectedAccessDetectable = 7;
    }
}
