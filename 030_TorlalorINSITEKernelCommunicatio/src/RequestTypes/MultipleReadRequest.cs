using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.INSITEImageReader;
using Torlalor.INSITE.MessageLogger;
using NemesisCommunicationsFacade;
using NemesisCommunicationsFacade.Logging;
using System.Collections.Generic;
using System.Linq;

namespace Torlalor.INSITE.Kernel.CommunicationServices.RequestTypes
{
    /// <summary type="Class">
    /// <para>
    /// A class containing metadata and behavior for requesting a set of reads.
    /// </para>
    /// </summary>
    internal class MultipleReadRequest : Request
    {
        private List<object> parameters;

        public MultipleReadRequest(IEnumerable<object> parameters, int connectionId, int sourceAddress, Protocol protocol)
            : base(connectionId, sourceAddress, protocol)
        {
            this.parameters = parameters.ToList();
        }

        #region Public Properties

        /// <summary type="Property">
        /// <para>
        /// A list containing the Parameters (Torlalor.INSITE.Model.Parameter) for the reads to perform.
        /// </para>
        /// </summary>
        public List<object> Parameters
        {
            get
            {
                return parameters;
            }
        }


        public override RequestType RequestType
        {
            get
            {
                return RequestType.MultipleRead;
            }
        }

        #endregion Public Properties

        #region Public Methods

        public override RequestProcessingResult Process(CommunicationImplementor commImplementor)
        {
            string CL = MessageManager.memberEntry(System.Reflection.MethodBase.GetCurrentMethod(), this, MessageType.L4, LogCategory.W4932);
            // add a log entry

         

#if (ReleaseDownload4)
                    // we can just pass the parameters into the communication implementor
                    // need to ensure that the MultipleRead functionality is supported in release 4 support for
                    // request is coming from the legacy ParameterCollection
                    return commImplementor.Read(Parameters);
#endif

            IEnumerable<object> unreadParameters;
            IParameterValues values = commImplementor.GetParameterValues(ConnectionId, SourceAddress, Protocol, Parameters, out unreadParameters);

            MessageManager.logMessage(CL, MessageType.L4, LogCategory.W4933); // add a log entry

            return new RequestProcessingResult(this, true, values, unreadParameters);
        }

        #endregion Public Methods
    }
}
