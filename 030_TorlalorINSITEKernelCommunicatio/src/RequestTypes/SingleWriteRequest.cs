using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.INSITEImageReader;
using Torlalor.INSITE.MessageLogger;
using NemesisCommunicationsFacade;
using NemesisCommunicationsFacade.Logging;

namespace Torlalor.INSITE.Kernel.CommunicationServices.RequestTypes
{
    /// <summary type="Class">
    /// <para>
    /// A class containing metadata and behavior for requesting a single write.
    /// </para>
    /// </summary>
    internal class SingleWriteRequest : Request
    {
        private object parameter;
        private object value;

        public SingleWriteRequest(object parameter, object value, int connectionId, int sourceAddress, Protocol protocol)
            : base(connectionId, sourceAddress, protocol)
        {
            this.parameter = parameter;
            this.value = value;
        }

        #region Public Properties

        /// <summary type="Property">
        /// <para>
        /// The Parameter (Torlalor.INSITE.Model.Parameter) to be
        /// associated with the value to be written.
        /// </para>
        /// </summary>
        public object Parameter
        {
            get
            {
                return parameter;
            }
        }

        /// <summary type="Property">
        /// <para>
        /// The Value to be associated with the Parameter (Torlalor.INSITE.Model.Parameter) to be written.
        /// </para>
        /// </summary>
        public object Value
        {
            get
            {
                return value;
            }
        }


        public override RequestType RequestType
        {
            get
            {
                return RequestType.SingleWrite;
            }
        }

        #endregion Public Properties

        #region Public Methods

        public override RequestProcessingResult Process(CommunicationImplementor commImplementor)
        {
            string CL = MessageManager.memberEntry(System.Reflection.MethodBase.GetCurrentMethod(), this, MessageType.L4, LogCategory.W4938);
            // add a log entry
          
#if (ReleaseDownload4)
                    // we are not using a compiled parameter set in this mode
                    return commImplementor.Write(Parameter, Value);
#endif

            commImplementor.SetParameterValue(ConnectionId, SourceAddress, Protocol, Parameter, Value);

            MessageManager.logMessage(CL, MessageType.L4, LogCategory.W4939); // add a log entry

            return new RequestProcessingResult(this, true);
        }

        #endregion Public Methods
    }
}
