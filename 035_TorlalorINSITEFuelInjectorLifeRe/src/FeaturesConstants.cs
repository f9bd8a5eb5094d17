namespace Torlalor.INSITE.FuelInjectorLifeReset
{
    /// <summary>
    /// The feature's tokens and the limits of the values entered on its page. The part names no
    /// ids: they take its range 0x0035nnnn and carry the feature's name in the sample ECM and
    /// metadata.
    /// </summary>
    internal static class FeaturesConstants
    {
        public const int NumberOfInjectorsToken = 0x00350001;
        public const int EngineUtilizationToken = 0x00350002;
        public const int FaultCodeTypeToken = 0x00350003;
        public const int ResetOperationId = 0x00350004;

        /// <summary>
        /// Injector n's runtime (h) is FirstRuntimeToken + n - 1, its life remaining (%)
        /// FirstLifeRemainingToken + n - 1.
        /// </summary>
        public const int FirstRuntimeToken = 0x00350011;
        public const int FirstLifeRemainingToken = 0x00350021;

        public const int MaximumRuntime = 100000;
        public const int MaximumPercent = 100;

        /// <summary>
        /// The ECM's answer to a reset it took.
        /// </summary>
        public const int PositiveResponse = 0;

        /// <summary>
        /// The parameters the page reads, in this order: the settings, then a runtime and a life
        /// remaining an injector.
        /// </summary>
        public const int EngineUtilizationIndex = 0;
        public const int FaultCodeTypeIndex = 1;
        public const int FirstInjectorIndex = 2;

        /// <summary>
        /// The injector grid: a heading row, then a row an injector.
        /// </summary>
        public const int InjectorColumn = 0;
        public const int RuntimeColumn = 1;
        public const int LifeRemainingColumn = 2;
        public const int StatusColumn = 3;

        /// <summary>
        /// A refused key's hint is shown once in this time (ms), however often the key is pressed.
        /// </summary>
        public const int InvalidKeyHintTime = 1000;

        public const string UnreadValue = "-";
    }
}
