namespace Torlalor.INSITE.Kernel.Api
{
    /// <summary>
    /// What the ConMan worker reports for a datalink command it sends to a module, and for the
    /// datalink's availability (DatalinkCommunicationsAttribution: 0 when it is not available).
    /// </summary>
    public enum ModuleCommandMessageReturnCodes
    {
        /// <summary>
        /// The datalink is available to the caller.
        /// </summary>
        kNoError = 1,

        /// <summary>
        /// The module received the command and answered.
        /// </summary>
        kMessageDelivered = 2,

        /// <summary>
        /// The module did not take the command (refused, or no answer).
        /// </summary>
        kMessageDeliveryFailure = 3,

        /// <summary>
        /// The module received a file.
        /// </summary>
        kMCFileReceived = 4,

        /// <summary>
        /// The module received a file whose CRC failed.
        /// </summary>
        kMCFileReceivedCRCFailure = 5
    }
}
