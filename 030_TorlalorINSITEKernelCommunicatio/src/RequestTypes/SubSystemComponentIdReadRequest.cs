using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.CommunicationServices.RequestTypes
{
    /// <summary>
    /// Reads the component id of the module at the source address, as its connection found it;
    /// the result object is the id, or null when the connection holds no such module.
    /// </summary>
    internal class SubSystemComponentIdReadRequest : Request
    {
        public SubSystemComponentIdReadRequest(int connectionId, int sourceAddress, Protocol protocol)
            : base(connectionId, sourceAddress, protocol)
        {
        }

        public override RequestType RequestType
        {
            get { return RequestType.SubSystemComponentIdRead; }
        }

        public override RequestProcessingResult Process(CommunicationImplementor commImplementor)
        {
            ISystemProperties systemProperties = CommunicationLibraryManager.Manager.Connector.GetConnectionProperties(ConnectionId);
            IECUProperties ecuProperties = (null == systemProperties) ? null : systemProperties.GetECUPropertiesBySourceAddress(SourceAddress);

            return new RequestProcessingResult(this, null != ecuProperties, (null == ecuProperties) ? null : ecuProperties.ECUId);
        }
    }
}
