using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    /// <summary>
    /// This class describes the functionality for the communication plugin
    /// interface which is to be exposed to the application.
    /// This class supports the initialization of the connection object as well
    /// as the verification of compatibility with the requesting application.
    /// </summary>
    public class CommunicationServices : ICommunicationServices
    {
        /// <summary>
        /// Backing field for the Connector property.
        /// </summary>
        private Connector _connector;

        /// <summary>
        /// Backing field for ProductInformationProvider.
        /// </summary>
        private IProductInformationProvider _productInformationProvider;

        public CommunicationServices()
        {
            _connector = new Connector();
            CommunicationLibraryManager.Manager.Connector = _connector;
        }

        /// <summary>
        /// Exposes the connector only through the IConnector interface.
        /// </summary>
        public IConnector Connector
        {
            get { return _connector; }
        }

        /// <summary>
        /// Product information provider used to provide required product information to the kernel
        /// and plugins.
        /// </summary>
        public IProductInformationProvider ProductInformationProvider
        {
            get { return _productInformationProvider; }
        }
    }
}
