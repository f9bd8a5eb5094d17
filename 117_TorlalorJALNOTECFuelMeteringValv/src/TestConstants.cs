namespace Torlalor.JALNOTEC.FuelMeteringValveInjectorOverride
{
    /// <summary>
    /// Fixed numbers of the test. Tokens are in TestTokens.
    /// </summary>
    internal static class TestConstants
    {
        // Monitor polling rate (0: read at the update rate) and update rate, in milliseconds
        public const int MonitorPollingRate = 0;
        public const int MonitorUpdateRate = 1000;

        /// <summary>
        /// The override operation (0x01170003); the contract names no id, so it carries the
        /// test's name (FUEL_METERING_VALVE_INJECTOR_OVERRIDE_TEST).
        /// </summary>
        public const int OperationID = 18284547;

        public const int OperationSuccess = 0;

        /// <summary>
        /// Shown for a value that cannot be read.
        /// </summary>
        public const string NotAvailable = "-";

        // The base name of the test's texts (TestResources.resx)
        public const string ResourceBaseName = "Torlalor.JALNOTEC.FuelMeteringValveInjectorOverride.TestResources";
    }
}
