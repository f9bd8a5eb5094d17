namespace Torlalor.INSITE.VGT2ElectronicActuatorInstallAndCalibration
{
    /// <summary>
    /// This class holds the list of token names used for the test.
    /// Make sure the token value must be matched and is the same as listed in the specification.
    /// </summary>
    internal static class TestTokens
    {
        // The header tokens.
        // The test status token.
        public const string TestStatus = "16832995";
        // Testmode->TestEnable
        public const string TestEnable = "12345678";
        // Testmode->TestSelective
        public const string TestUserSelective = "0000000";
        // Engine/ECM Active Info 1P/ECMSerialNumber
        public const string EngineSerialNumber = "16785851";
        // Engine/ECM Active Info 1P/EngineCode
        public const string ECMCode = "16777346";
        // Engine/ECM Active Info 1P/ECMHours
        public const string EngineHours = "16777244";
        /// <summary>
        /// Token values must match the specification exactly.
        /// </summary>
        public const string EngineDistance = "16789270";

        /// <summary>
        /// These tokens are stored as int rather than string, but they must still match the
        /// specification.
        /// </summary>
        public const int TestStateToken = 16788037;
        public const int TestModeToolOption = 16832996;
        public const int TestModeToken = 16832998;
    }
}
