namespace Torlalor.INSITE.HPCR_InjectorSetup
{
    /// <summary>
    /// The ECM parameters of the injector setup. The part names no ids: they take the part's own
    /// range (0x0041nnnn) and carry the feature's names in the ECM and the metadata.
    /// </summary>
    internal static class FeatureConstants
    {
        /// <summary>
        /// The ECM's injector code state (HPCR_INJECTOR_CODE_STATE): 0 when the ECM takes no
        /// injector codes, else the code format it takes (see BarcodeLength).
        /// </summary>
        public const int InjectorCodeStateToken = 0x00410001;

        /// <summary>
        /// The injector code parameters of each bank, by the injector's position in the bank
        /// (HPCR_INJECTOR_CODE_BANK1_1 ...); an ECM holds those of its injectors.
        /// </summary>
        public static readonly int[][] BankInjectorCodeTokens =
        {
            new[] { 0x00410011, 0x00410012, 0x00410013, 0x00410014, 0x00410015, 0x00410016, 0x00410017, 0x00410018 },
            new[] { 0x00410021, 0x00410022, 0x00410023, 0x00410024, 0x00410025, 0x00410026, 0x00410027, 0x00410028 }
        };

        /// <summary>
        /// The metadata feature that holds the injector code parameters: the work-order image's
        /// codes are read through its printout.
        /// </summary>
        public const int InjectorCodesFeatureId = 0x00410000;

        /// <summary>
        /// ENGINE_SPEED: the codes are written with the engine stopped.
        /// </summary>
        public const int EngineSpeedToken = 0x00120001;

        /// <summary>
        /// The digits of a code in each format of the injector code state (format 1: 7, format 2:
        /// 9); an ECM with state 0 takes none.
        /// </summary>
        public static readonly int[] BarcodeLength = { 0, 7, 9 };

        /// <summary>
        /// The import state: whether the work-order store holds images to import codes from.
        /// </summary>
        public const long ImportStateNone = 0;

        public const long ImportStateImagesAvailable = 1;

        /// <summary>
        /// The work-order store (as 051 keeps it, under the common application data folder): the
        /// work orders, and the images saved for them.
        /// </summary>
        public const string WorkOrdersFile = "WorkOrders.xml";

        public const string WorkOrderImagesFile = "WorkOrderImages.xml";
    }
}
