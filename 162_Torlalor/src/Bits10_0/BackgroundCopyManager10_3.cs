using System.Runtime.InteropServices;

namespace Bits10_0
{
    /// <summary>
    /// The BITS manager, which creates jobs and finds them again by id.
    /// </summary>
    [TypeIdentifier]
    [Guid("5CE34C0D-0DC9-4C1F-897C-DAA1B78CEE7C")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBackgroundCopyManager
    {
        void CreateJob([In, MarshalAs(UnmanagedType.LPWStr)] string DisplayName, [In] BG_JOB_TYPE Type, out GUID pJobId, [MarshalAs(UnmanagedType.Interface)] out IBackgroundCopyJob ppJob);

        void GetJob([In] ref GUID jobID, [MarshalAs(UnmanagedType.Interface)] out IBackgroundCopyJob ppJob);
    }

    /// <summary>
    /// The BITS 10.3 manager class as seen through its default interface (the class
    /// interface of the type library, so it shares that interface's GUID).
    /// </summary>
    [Guid("5CE34C0D-0DC9-4C1F-897C-DAA1B78CEE7C")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface BackgroundCopyManager10_3 : IBackgroundCopyManager
    {
    }
}
