/*
 * Answers product questions in two ways: most methods take a product id string and return a name,
 * parent, child count, groups or engine type, while the calibration lookups take a connection id
 * and source address.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    public interface IProductInformationProvider
    {
        string GetMarketingName(string productId);
        string GetParentProductID(string productId);
        int GetChildProductIDsCount(string productId);
        string GetProductGroups(string productId);
        CCEngineType GetEngineType(string productId);
        string GetCalibrationVersion(int connectionId, int sourceAddress);
        byte[] GetCalibrationVersionInProductionConnection(int connectionId, int sourceAddress, string paramName, uint value, short byteOrder);
    }
}
