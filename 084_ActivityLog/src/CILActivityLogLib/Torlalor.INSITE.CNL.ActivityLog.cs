/*
 * Declares a managed view of an existing COM activity-log interface that takes the log data as a
 * VARIANT plus an encryption flag.
 */
namespace CILActivityLogLib
{
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("971900A1-8B38-4568-B071-FE3743D593FF"), System.Runtime.InteropServices.TypeIdentifier]
    public interface ICIActivityLog
    {
        /// <summary>
        /// Dispatch id 1; InternalCall means the runtime's COM interop forwards the call to the COM
        /// object.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void LogRecord([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object varLogInfo, [System.Runtime.InteropServices.In] bool encryptMessage = false);
    }
}
