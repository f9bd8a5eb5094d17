using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.INSITEImageReader
{
    /// <summary>An open image: its header, parameters, arrays and other devices.</summary>
    public interface IINSITEImageGTIS45 : IINSITEImage
    {
        string ImageFilePath { get; }

        bool CanWrite { get; }

        int ECUType { get; }

        int SystemType { get; }

        string Version { get; }

        bool RegionalSettingsApplied { get; }

        string ModuleName { get; }

        bool IsLegacyImage { get; }

        bool HasOtherDevices { get; }

        /// <summary>The parameter at the source address, or null when the image does not hold it.</summary>
        IImageParameter GetParameter(string parameterId, int sourceAddress = 0);

        /// <summary>The array, or null when the image does not hold it.</summary>
        IImageArray GetArray(string arrayId);

        /// <summary>Destination address to ECU type of each other device in the image.</summary>
        IDictionary<int, int> GetOtherDevicesInfo();
    }
}
