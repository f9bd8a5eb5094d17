/*
 * Holds the format strings that the communication layer passes to string.Format for log messages
 * and exception texts; each {n} is filled from the argument at that position.
 */
namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    /// <summary>
    /// The communication layer's log and error messages.
    /// </summary>
    internal static class ResourceStrings
    {
        public const string ArrayReadRequest01 = "Reading array {0}.";
        public const string ArrayReadRequest02 = "Array read.";
        public const string ArrayWriteRequest02 = "Writing array element {0}.";
        /// <summary>
        /// Only {1} appears, so callers must pass at least two arguments: string.Format throws
        /// FormatException when {1} has no argument, and the first argument goes unused.
        /// </summary>
        public const string ArrayWriteRequest03 = "The value read back differs from the value written; writing again (retry {1}).";
        public const string ArrayWriteRequest04 = "The value read back still differs from the value written after {1} tries.";
        public const string ArrayWriteRequest05 = "Writing the array element failed: {0}";
        /// <summary>
        /// Also uses {1} alone, so it needs two arguments in the same way.
        /// </summary>
        public const string ReadBackMatchesOnTryN = "The value read back matches the value written ({1} retries).";
        public const string UnableToLoadRequestedArray = "Unable to read array {0}.";
        public const string UnableToWriteArrayValue = "Unable to write array element {0}.";
        public const string DM30MessageReadRequest05 = "Reading the DM30 message of the parameter.";
        public const string DM30MessageReadRequest06 = "DM30 message read.";
        public const string DM30MessageReadRequest07 = "Reading the DM30 messages of SPN {0} at source address {1}.";
        public const string DM30MessageReadRequest08 = "DM30 messages read.";
        public const string DM30MessageReadRequest09 = "Reading all DM30 messages.";
        public const string DM30MessageReadRequest10 = "All DM30 messages read.";
        /// <summary>
        /// {1} comes before {0} in the text: the arguments "SPN 100" and 3 give "The module at
        /// source address 3 has no DM30 message for SPN 100."
        /// </summary>
        public const string NoDM30Message = "The module at source address {1} has no DM30 message for {0}.";
        public const string DataPlateReadRequest01 = "Reading data plate item {0}.";
        public const string DataPlateReadRequest02 = "Data plate item read.";
        public const string DataPlateReadRequestFailed = "Data plate item {0} was read, but no value came back.";
        public const string UnableToReadDataPlateItem = "Unable to read data plate item {0}.";
        /// <summary>
        /// Has no placeholder, so formatting it with arguments leaves it unchanged.
        /// </summary>
        public const string ExecuteOperationRequest00 = "(no name)";
        public const string ExecuteOperationRequest01 = "Executing operation {0}.";
        public const string ExecuteOperationRequest02 = "Operation executed.";
        public const string ExecuteOperationRequest02a = "The operation failed: {0}";
        public const string RequestProcessor01 = "The link to the module could not be opened.";
        public const string ConnectionNotOpen = "Connection {0} is not open.";
        public const string ConnectionAlreadyOpen = "Connection {0} is already open.";
        public const string NoCommunicationLibrary = "There is no communication library for connection type {0}.";
        /// <summary>
        /// ReaderWriter.Run formats this string and RequestCancelled with the request, whose
        /// ToString gives its type, id, connection, source address and protocol, for example "The
        /// request failed: SingleRead 7 (connection 2, source address 0, " followed by the
        /// protocol.
        /// </summary>
        public const string RequestFailed = "The request failed: {0}.";
        public const string RequestCancelled = "The request was cancelled: {0}.";
        /// <summary>
        /// Formatted with the connection id when the request factory returns null.
        /// </summary>
        public const string RequestNotBuilt = "No request could be built for these arguments on connection {0}.";
        public const string ParameterNotWritten = "The ECM at source address {0} did not take the value {1} for parameter {2}.";
        public const string NotSupportedForImages = "{0} is not supported on an image connection.";
        /// <summary>
        /// ExceptionFormatter fills this with the exception chain, for example "The callback of an
        /// asynchronous request failed: InvalidOperationException: Busy ---&gt; TimeoutException:
        /// Late".
        /// </summary>
        public const string RequestCallbackFailed = "The callback of an asynchronous request failed: {0}";
        public const string BroadcastCallbackFailed = "The callback of a broadcast failed: {0}";
    }
}
