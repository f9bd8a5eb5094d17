using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>Specifies all properties  pertaining to opening an image get captured.</summary>
    /// <remarks>Contains all properties pertaining to a image connection configuration.</remarks>
    [ComVisible(true)]
    [Guid("FF594F9C-4DA9-473D-92EE-186025D9521D")]
    public interface IImageConnectionConfiguration : IConnectionConfiguration
    {
        /// <summary>
        /// Path of the image file the connection is opened against.
        /// </summary>
        string ImageFilePath { get; set; }

        /// <summary>
        /// Detect type of the ECM program the image belongs to.
        /// </summary>
        int DetectType { get; set; }

        /// <summary>
        /// Display name of the image, kept separate from ImageFilePath.
        /// </summary>
        string ImageName { get; set; }

        /// <summary>
        /// Marks an image in the older image format.
        /// </summary>
        bool IsLegacyImage { get; set; }

        /// <summary>
        /// Whether the resulting connection is shown to the user.
        /// </summary>
        bool IsVisibleConnection { get; set; }
    }
}
