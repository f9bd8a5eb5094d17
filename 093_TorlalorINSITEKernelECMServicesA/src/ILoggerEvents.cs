/*
 * Declares a parameterless COM dispatch callback for a low-disk-space notification.
 */
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    [ComVisible(true)]
    [Guid("348CC449-513E-4FDE-A798-EE5ACF0DC57E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ILoggerEvents
    {
        void OnLowDiskSpace();
    }
}
