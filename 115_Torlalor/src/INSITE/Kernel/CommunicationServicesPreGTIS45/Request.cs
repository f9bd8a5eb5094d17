using System;
using System.Collections.Generic;
using System.Threading;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.MessageLogger;
using Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45;

namespace Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45
{
    /// <summary>
    /// Datalink address a request is sent to; Invalid leaves it to the library.
    /// </summary>
    internal enum DestinationAddress
    {
        Invalid = -1
    }

    /// <summary>
    /// One queued piece of work for an ECU: what to do (the request type), for which connection and
    /// module, and the datalink state of its messages. Most requests come from the RequestPool and
    /// are set up again by their Create method on each use.
    /// </summary>
    internal abstract class Request
    {
        private static int _lastRequestId;

        public int RequestId { get; private set; }

        public Protocol Protocol { get; private set; }

        public int ConnectionId { get; private set; }

        public int SourceAddress { get; private set; }

        public DestinationAddress DestinationAddress { get; private set; }

        /// <summary>Description of the datalink message the request is sent as.</summary>
        public object MsgDesc { get; set; }

        public IList<byte[]> Messages { get; private set; }

        /// <summary>True when the tool, not the ECU, started the exchange.</summary>
        public bool MessageOriginIsTool { get; private set; }

        public int NumAttempts { get; set; }

        public int TotalLength { get; set; }

        /// <summary>Milliseconds between repeats of the request; 0 for once.</summary>
        public int RepeatPeriod { get; set; }

        public bool IsSynchronous { get; private set; }

        /// <summary>The exception that stopped the last processing, or null.</summary>
        public Exception Error { get; private set; }

        public abstract RequestType RequestType { get; }

        public abstract RequestProcessingResult Process(CommunicationImplementor commImplementor);

        /// <summary>
        /// Gives the request a new id and the protocol for its next use.
        /// </summary>
        internal void Initialize(Protocol protocol)
        {
            RequestId = Interlocked.Increment(ref _lastRequestId);
            Protocol = protocol;
            IsSynchronous = false;
            RepeatPeriod = 0;
        }

        public void SetConnectionId(int connectionId) { ConnectionId = connectionId; }

        public void SetSourceAddress(int sourceAddress) { SourceAddress = sourceAddress; }

        public void SetDestinationAddress(DestinationAddress destinationAddress) { DestinationAddress = destinationAddress; }

        public void SetMessages(IList<byte[]> messages) { Messages = messages; }

        public void SetMessageOrigin(bool originIsTool) { MessageOriginIsTool = originIsTool; }

        public void SetSynchronous() { IsSynchronous = true; }

        public void ClearError() { Error = null; }

        /// <summary>
        /// Processes the request with the library of its protocol, on the ECU it addresses. An
        /// exception ends this request only: it is kept in Error and the result is unsuccessful.
        /// </summary>
        public RequestProcessingResult Process()
        {
            try
            {
                CommunicationImplementor commImplementor = CommunicationLibraryManager.Manager.GetCommunicationLibrary(Protocol);
                commImplementor.SelectECM(ConnectionId, SourceAddress, Protocol);
                return Process(commImplementor);
            }
            catch (Exception e)
            {
                Error = e;
                SbpLogger.LogMessage("Could not process {0}", "CommunicationServices", "Datalink", this, e);
                return new RequestProcessingResult(this, false);
            }
        }

        public override string ToString()
        {
            return string.Format("{0} request {1} (connection {2}, address {3})", RequestType, RequestId, ConnectionId, SourceAddress);
        }
    }
}
