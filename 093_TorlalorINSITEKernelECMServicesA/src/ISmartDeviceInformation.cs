using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>A supported smart device (a device other than a Torlalor ECU) on the datalink.</summary>
    [ComVisible(true)]
    public interface ISmartDeviceInformation
    {
        int SourceAddress { get; }

        int DetectType { get; }

        int ECUType { get; }

        string Name { get; }
    }
}
