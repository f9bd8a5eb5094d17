using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace CONMANEVENTSLib
{
    /// <summary>
    /// COM type: only the Guid identifies it to the runtime, so the Guid must match the type
    /// library interface; renaming the C# interface is harmless. It is the build's one copy, which
    /// the host program and the add-ins share, so it is not marked as an embedded copy.
    /// </summary>
    [ComImport]
    [Guid("AF1FBD55-1C0C-4C25-B426-ECFF245CB956")]
    public interface IConnectionLostEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void ConnectionInterrupted();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void ConnectionRestored();
    }
}
namespace ToolSecurityServicesAPILib
{
    [ComImport]
    [Guid("870DB356-E3B5-4233-8ACC-C5903EE7281F")]
    [TypeIdentifier]
    public interface IToolLevelRegistration
    {
        /// <summary>
        /// DispId and BStr marshaling must match the COM declaration; a mismatched DispId calls a
        /// different member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(2)]
        string GetCurrentToolLevel();
    }
}
namespace VersionServiceLib
{
    [ComImport]
    [Guid("A0056151-4DC0-4D3B-9C78-2B87831847D9")]
    [TypeIdentifier]
    public interface IVersionProvider
    {
        /// <summary>
        /// Read-only here: only the getter is declared, dispatched through DispId 15.
        /// </summary>
        [DispId(15)]
        string ToolVersionForDisplayWithDP
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(15)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
