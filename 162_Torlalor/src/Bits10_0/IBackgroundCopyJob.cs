using System.Runtime.InteropServices;

namespace Bits10_0
{
    /// <summary>
    /// A BITS job. COM calls the methods by vtable slot: the _VtblGap entries stand for the native
    /// methods that the code does not call, so every declared method keeps its native slot.
    /// </summary>
    [TypeIdentifier]
    [Guid("37668D37-507E-4160-9316-26306D150B12")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBackgroundCopyJob
    {
        void _VtblGap1_1();

        void AddFile([In, MarshalAs(UnmanagedType.LPWStr)] string RemoteUrl, [In, MarshalAs(UnmanagedType.LPWStr)] string LocalName);

        void _VtblGap2_2();

        void Resume();

        void Cancel();

        void Complete();

        void _VtblGap3_2();

        void GetProgress(out _BG_JOB_PROGRESS pVal);

        void _VtblGap4_1();

        void GetState(out BG_JOB_STATE pVal);

        void GetError([MarshalAs(UnmanagedType.Interface)] out IBackgroundCopyError ppError);

        void _VtblGap5_7();

        void SetNotifyFlags([In] uint Val);

        void _VtblGap6_1();

        void SetNotifyInterface([In, MarshalAs(UnmanagedType.IUnknown)] object Val);

        void _VtblGap7_6();

        void SetProxySettings([In] BG_JOB_PROXY_USAGE ProxyUsage, [In, MarshalAs(UnmanagedType.LPWStr)] string ProxyList, [In, MarshalAs(UnmanagedType.LPWStr)] string ProxyBypassList);
    }
}
