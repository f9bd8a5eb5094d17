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
    /// A class containing metadata and behavior for requesting a set of multiple parameter writes.
    /// </para>
    /// </summary>
    internal class MultipleWriteRequest : Request
    {
        private IDictionary<object, object> parameterValues;

        public MultipleWriteRequest(IDictionary<object, object> parameterValues, int connectionId, int sourceAddress, Protocol protocol)
            : base(connectionId, sourceAddress, protocol)
        {
            this.parameterValues = parameterValues;
        }

        #region Public Properties

        /// <summary type="Property">
        /// <para>
        /// A dictionary containing the parameters and their associated values.
        /// The parameters are defined as Torlalor.INSITE.Model.Parameter,
        /// Torlalor.INSITE.Model.TranslatedParameter, or Torlalor.INSITE.Model.BitfieldParameter
        /// objects and the associated values are TranslatedValues,
        /// or Torlalor.INSITE.Model.BitfieldValue objects, respectively.
        /// </para>
        /// </summary>
        public IDictionary<object, object> ParameterValues
        {
            get
            {
                return parameterValues;
            }
        }


        public override RequestType RequestType
        {
            get
            {
                return RequestType.MultipleWrite;
            }
        }

        #endregion Public Properties

        #region Public Methods

        public override RequestProcessingResult Process(CommunicationImplementor commImplementor)
        {
            string CL = MessageManager.memberEntry(System.Reflection.MethodBase.GetCurrentMethod(), this, MessageType.L4, LogCategory.W4936);
            // add a log entry

          

#if (ReleaseDownload4)
            // we can just pass the parameters into the communication implementor
            // need to ensure that the MultipleWrite functionality is supported in release 4 support for this
            // request is coming from the legacy ParameterCollection
            return commImplementor.Write(ParameterValues);
#endif

            IEnumerable<object> unwrittenParameters;
            commImplementor.SetParameterValues(ConnectionId, SourceAddress, Protocol, ParameterValues, out unwrittenParameters);

            MessageManager.logMessage(CL, MessageType.L4, LogCategory.W4937);
            // add a log entry

            return new RequestProcessingResult(this, true, unwrittenParameters);
         
        }

        #endregion Public Methods
    }
}
