using System.Runtime.InteropServices;

namespace Bits10_0
{
    /// <summary>
    /// The HTTP options of a BITS job; the gap stands for the four client-certificate methods before
    /// SetCustomHeaders.
    /// </summary>
    [TypeIdentifier]
    [Guid("B591A192-A405-4FC3-8323-4C5C542578FC")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBackgroundCopyJobHttpOptions2
    {
        void _VtblGap1_4();

        void SetCustomHeaders([In, MarshalAs(UnmanagedType.LPWStr)] string RequestHeaders);
    }
}
