using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.INSITEImageReader;
using Torlalor.INSITE.MessageLogger;
using NemesisCommunicationsFacade;
using NemesisCommunicationsFacade.Logging;

namespace Torlalor.INSITE.Kernel.CommunicationServices.RequestTypes
{
    /// <summary type="Class">
    /// <para>
    /// A class containing metadata and behavior for requesting a single read.
    /// </para>
    /// </summary>
    internal class SingleReadRequest : Request
    {
        private object parameter;

        public SingleReadRequest(object parameter, int connectionId, int sourceAddress, Protocol protocol)
            : base(connectionId, sourceAddress, protocol)
        {
            this.parameter = parameter;
        }

        #region Public Properties

        /// <summary type="Property">
        /// <para>
        /// The Parameter (Torlalor.INSITE.Model.Parameter) to be read.
        /// </para>
        /// </summary>
        public object Parameter
        {
            get
            {
                return parameter;
            }
        }


        public override RequestType RequestType
        {
            get
            {
                return RequestType.SingleRead;
            }
        }

        #endregion Public Properties

        #region Public Methods

        public override RequestProcessingResult Process(CommunicationImplementor commImplementor)
        {
            string CL = MessageManager.memberEntry(System.Reflection.MethodBase.GetCurrentMethod(), this, MessageType.L4, LogCategory.W4914);
            // add a log entry

            // note that the Read method of the communication implementor needs to determine the parameter type to figure out whether
            // we are reading a Compiled or Translated value. in either case, the response will be in a Value property of type object
            // (that is, non Parametric) so we can just "echo" the response property directly (even though it may be null in the case where we have
            // an error trying to read the value).

#if (ReleaseDownload4)
                    // we are not using a compiled parameter set in this mode
                    return commImplementor.Read(Parameter);
#endif

            IParameterValue value = commImplementor.GetParameterValue(ConnectionId, SourceAddress, Protocol, Parameter);

            MessageManager.logMessage(CL, MessageType.L4, LogCategory.W4915); // add a log entry.
            return new RequestProcessingResult(this, true, value);
        }

        #endregion Public Methods
    }
}
