using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.INSITEImageReader;
using Torlalor.INSITE.MessageLogger;
using NemesisCommunicationsFacade;
using NemesisCommunicationsFacade.Logging;
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.CommunicationServices.RequestTypes
{
    /// <summary>
    /// A class containing metadata and behavior for a z-axis parameter read.
    /// </summary>
    internal class ZAxisParameterReadRequest : Request
    {
        private object parameter;
        private string parameterName;
        private short xElementCount;
        private short yElementCount;

        public ZAxisParameterReadRequest(object parameter, string parameterName, short xElementCount, short yElementCount, int connectionId, int sourceAddress, Protocol protocol)
            : base(connectionId, sourceAddress, protocol)
        {
            this.parameter = parameter;
            this.parameterName = parameterName;
            this.xElementCount = xElementCount;
            this.yElementCount = yElementCount;
        }

        #region Methods

        public override RequestProcessingResult Process(CommunicationImplementor commImplementor)
        {
            string CL = MessageManager.memberEntry(System.Reflection.MethodBase.GetCurrentMethod(), this, MessageType.L4, LogCategory.W4939);
            // add a log entry
           

#if (ReleaseDownload4)
                    System.Collections.Generic.IList<object> parameters = new System.Collections.Generic.List<object>();
                    parameters.Add(parameter);
                    return commImplementor.Read(parameters);
#endif

            IParameterValue[,] values = commImplementor.Get2DParameterValue(ConnectionId, SourceAddress, Protocol, parameter, parameterName, xElementCount, yElementCount);

            MessageManager.logMessage(CL, MessageType.L4, LogCategory.W4940); // add a log entry.
            return new RequestProcessingResult(this, true, new object[] { values });
        }

        public override RequestType RequestType
        {
            get
            {
                return RequestType.ZAxisParameterRead;
            }
        }
        #endregion Methods
    }
}
