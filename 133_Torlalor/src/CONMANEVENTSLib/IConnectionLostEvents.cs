/*
 * Declares a COM event interface known by its GUID, with two notifications bound by DispId 1 and
 * 2, so those IDs must match the server's.
 */
namespace CONMANEVENTSLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("AF1FBD55-1C0C-4C25-B426-ECFF245CB956"), TypeIdentifier]
    public interface IConnectionLostEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        void ConnectionInterrupted();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        void ConnectionRestored();
    }
}
