using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServicesPreGTIS45
{
    /// <summary>
    /// Gives the product information of the systems (engine, aftertreatment, ...) that a
    /// connection finds; implemented by the metadata services.
    /// </summary>
    public interface ISystemInformationProvider
    {
        /// <summary>
        /// The product of a system type; a system type the metadata has no product for gives a
        /// placeholder whose SystemType is 0 (no module), never null.
        /// </summary>
        ISystemInformation GetSystemInformation(int systemType);

        ISystemInformation GetSystemInformationByProductId(string productId, string ecuId);

        /// <summary>Null when the metadata has no product, or more than one, for the ECU.</summary>
        ISystemInformation GetSystemInformationByECUId(string ecuId);

        /// <summary>Null for a null or empty primary ECU id.</summary>
        ISystemInformation GetSystemInformationByECUId(string primaryECUId, string secondaryProductId);

        ISystemInformation GetSystemInformationByProductId(string productId, string ecuId, string secondaryECUId);

        IList<string> GetPrimaryProductIds();

        IList<string> GetPrimaryECUIds();
    }
}
