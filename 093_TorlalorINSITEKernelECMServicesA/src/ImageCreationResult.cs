using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>
    /// Values are explicit and COM-visible. Worked value: Cancelled = 4. Keep existing numbers when
    /// adding results.
    /// </summary>
    [ComVisible(true)]
    [Guid("3AF436C6-06C9-4429-9FC4-760BC6562F31")]
    public enum ImageCreationResult
    {
        /// <summary>
        /// Zero means success.
        /// </summary>
        Success = 0,
        /// <summary>
        /// Explicit values 1 to 5 stay fixed even if the members are reordered.
        /// </summary>
        NoDiskSpace = 1,
        ECUNotInApplication = 2,
        UnknownFailure = 3,
        Cancelled = 4,
        Interrupted = 5,
        /// <summary>The image file could not be written.</summary>
        FileError = 6,
        /// <summary>Communication with the ECU failed.</summary>
        CommError = 7,
        /// <summary>Building the image failed.</summary>
        ImageProcessingError = 8,
    };
}
