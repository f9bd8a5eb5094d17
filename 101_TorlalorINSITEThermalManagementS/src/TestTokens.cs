namespace Torlalor.INSITE.ThermalManagementSystemManualDeaeration
{
    /// <summary>
    /// The feedback tokens are strings while the command tokens are ints, so each kind must be
    /// passed in the form its caller expects.
    /// </summary>
    internal static class TestTokens
    {
        /// <summary>
        /// Test Status Indication or Read Write Value
        /// </summary>
        public const string TestStatus = "16832850";

        #region Parameter Read Tokens
        /// <summary>
        /// Pump1SpeedFeedback
        /// </summary>
        public const string Pump1SpeedFeedback = "16832849";

        /// <summary>
        /// Pump2SpeedFeedback
        /// </summary>
        public const string Pump2SpeedFeedback = "16832866";

        /// <summary>
        /// Pump3SpeedFeedback
        /// </summary>
        public const string Pump3SpeedFeedback = "16832867";

        /// <summary>
        /// Pump5SpeedFeedback
        /// </summary>
        public const string Pump5SpeedFeedback = "16832868";

        /// <summary>
        /// Pump1SpeedCommand
        /// </summary>
        public const int Pump1SpeedCommand = 16832851;

        /// <summary>
        /// Pump2SpeedCommand
        /// </summary>
        public const int Pump2SpeedCommand = 16832863;

        /// <summary>
        /// Pump3SpeedCommand
        /// </summary>
        public const int Pump3SpeedCommand = 16832864;

        /// <summary>
        /// Pump5SpeedCommand
        /// </summary>
        public const int Pump5SpeedCommand = 16832865;

        #endregion
        

        /// <summary>
        /// Test Status Indication
        /// </summary>
        public const int TestStateToken = 16788037;
    }
}
