using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>
    /// Provides access to properties that define the offline template service.
    /// </summary>
    /// <remarks>
    /// Provides access to properties that define the offline template service.
    /// </remarks>
    [ComVisible(true)]
    [Guid("52F6195F-9546-4345-AD19-0387F6714440")]
    public interface IOfflineTemplateService
    {
        /// <summary>
        /// Method to transform the collected ECU data into a printable document.
        /// </summary>
        /// <remarks>
        /// To get the id's of all the supported printable features, use the GetSupportedPrintableFeatures method of the IImageServices interface.
        /// </remarks>
        /// <exception>Throws ECMServicesException in case of failure.</exception>
        string TransformTemplateForPrinting();
    }
}
