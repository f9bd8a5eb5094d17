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
    }
}
