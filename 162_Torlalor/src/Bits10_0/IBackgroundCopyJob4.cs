using System.Runtime.InteropServices;

namespace Bits10_0
{
    /// <summary>
    /// Version 4 of the BITS job; none of its own methods are called, IBackgroundCopyJob5 builds on it.
    /// </summary>
    [TypeIdentifier]
    [Guid("659CDEAE-489E-11D9-A9CD-000D56965251")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBackgroundCopyJob4 : IBackgroundCopyJob
    {
    }
}
