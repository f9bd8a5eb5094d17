namespace Torlalor.JALNOTEC.KnockCountReset
{
    /// <summary>
    /// Fixed numbers of the knock count reset. Tokens are in KnockCountResetTokens.
    /// </summary>
    internal static class KnockCountResetConstants
    {
        /// <summary>
        /// The banks: A (left) and B (right).
        /// </summary>
        public const int BankA = 0;
        public const int BankB = 1;

        /// <summary>
        /// The heavy knock derate count types.
        /// </summary>
        public const int PresentCount = 0;
        public const int PreviousCount = 1;

        // Monitor polling rate (0: read at the update rate) and update rate, in milliseconds
        public const int MonitorPollingRate = 0;
        public const int MonitorUpdateRate = 1000;

        /// <summary>
        /// The exit code of an operation the ECM accepted.
        /// </summary>
        public const int OperationSuccess = 0;

        /// <summary>
        /// Shown for a value that cannot be read.
        /// </summary>
        public const string NotAvailable = "-";

        // The base name of the feature's texts (KnockCountResetResources.resx)
        public const string ResourceBaseName = "Torlalor.JALNOTEC.KnockCountReset.KnockCountResetResources";
    }
}
