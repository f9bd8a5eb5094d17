using Torlalor.K2.Automation.Common;
using Torlalor.K2.Utilities.DataStructures;

namespace Torlalor.INSITE.Unified.Factory
{
    /// <summary>
    /// Makes the CNL items the tests send to the ECM.
    /// </summary>
    public static class CNLItemFactory
    {
        /// <summary>
        /// The ECM's protocol mode operation (sample-only id, of 136's range: no part names one)
        /// and its mode parameter.
        /// </summary>
        public const int ProtocolModeOperation = 0x01360011;

        public const int ProtocolModeState = 0x01360001;

        /// <summary>
        /// The protocol mode request: the ECM's protocol mode operation with the mode (0 enter, 1
        /// leave), answered by a source item. The datalink, its addressing and timing (protocol,
        /// ids, address, extended flag, delay and time-out) are those of the kernel's connection,
        /// which the request runs on.
        /// </summary>
        public static CNLItem CreateProtocolMode(string protocol, string id, string address, bool extended, string delay, string timeout, int mode)
        {
            return new CNLItem(new CNLRequest(new OperationKey(ProtocolModeOperation, typeof(source)),
                new OperationParameter(ProtocolModeState, mode)));
        }
    }
}
