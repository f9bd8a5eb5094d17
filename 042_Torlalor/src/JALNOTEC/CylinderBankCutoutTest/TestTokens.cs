namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    /// <summary>
    /// The string tokens are passed to the monitor reads. The last two are ints, so they cannot be
    /// used where a string token is expected without converting them.
    /// </summary>
    internal static class TestTokens
    {
        /// <summary>
        /// Gets the Read Token for the Cylinder Bank Cutout data reset test.
        /// </summary>
        public const string CylinderCutoutTestEnable = "16826928";

        /// <summary>
        /// Gets the Read Token for the Cylinder Bank Cutout data reset test.
        /// </summary>
        public const string CylinderCutoutTestStatus = "16826960";

        /// <summary>
        /// Gets the Deactivate Cutout status token.
        /// </summary>
        public const string CylinderCutoutDeactivateTestStatus = "16826977";

        /// <summary>
        /// Gets the Maks Override status token.
        /// </summary>
        public const string CylinderCutoutMaskOverrideStatus = "16826978";

        /// <summary>
        /// Gets the state machine token used by CIL to get and set state variables.
        /// </summary>
        public const int TestStateToken = 16788037;

        /// <summary>
        /// Gets the CC Mask Override response token.
        /// </summary>
        public const int CylinderCutoutMaskToken = 16826976;
    }
}
