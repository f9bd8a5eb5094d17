using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.MessageLogger;
using System.Runtime.CompilerServices;

namespace Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45
{
    /// <summary>The kernel services expose some properties straight from here</summary>
    public class CommunicationServices : Torlalor.JALNOTEC.Kernel.ICLServices.Communication.ICommunicationServices
    {
        /// <summary>
        /// Returned as-is by Connector; made with the services and handed to the library manager.
        /// </summary>
        private Connector _Connector = null;

        /// <summary>Creates the communication services</summary>
        /// <returns>none</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public CommunicationServices()
		{
			_Connector = new Connector();
			CommunicationLibraryManager.Manager.Connector = _Connector;
		}

        /// <summary>Gets the connector.</summary>
        /// <returns>none</returns>
		public Kernel.ICLServices.Communication.IConnector Connector
		{
			// Exposed through the public IConnector interface rather than the internal Connector
			// type.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _Connector; }
		}
    }
}
