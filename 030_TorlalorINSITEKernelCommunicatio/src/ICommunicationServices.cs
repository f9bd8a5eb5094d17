/*
 * Bundles two services behind one interface: a connector for device connections and a product
 * information provider.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    public interface ICommunicationServices
    {
        IConnector Connector { get; }
        IProductInformationProvider ProductInformationProvider { get; }
    }
}
