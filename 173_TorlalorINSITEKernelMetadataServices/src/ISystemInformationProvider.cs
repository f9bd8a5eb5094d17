using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MetadataServices
{
    /// <summary>
    /// Answers questions about engine systems and devices from the metadata.
    /// </summary>
    public interface ISystemInformationProvider
    {
        /// <summary>
        /// True when the metadata knows the device at this source address as a supported smart
        /// device (a device other than a Torlalor ECU).
        /// </summary>
        bool IsSupportedSmartDevice(int sourceAddress);

        /// <summary>The system of this system type; null for an unknown one.</summary>
        ISystemInformation GetSystemInformation(int systemType);

        IList<ISystemInformation> GetSystemInformationByProductId(string productId, string ecuId);

        IList<ISystemInformation> GetSystemInformationByECUId(string ecuId);

        ISystemInformation GetSystemInformationByECUId(string primaryECUId, string secondaryProductId);

        ISystemInformation GetSystemInformationByProductId(string productId, string ecuId, string secondaryECUId);

        IList<string> GetPrimaryProductIds();

        IList<string> GetPrimaryECUIds();

        /// <summary>The smart device at this source address; null when none is supported there.</summary>
        ISmartDeviceInformation GetSmartDeviceInformation(int sourceAddress);
    }
}
