/*
 * Declares a COM interface by its GUID with one dispatch call, DispId 2, whose BSTR result is
 * marshaled into a managed string.
 */
namespace ToolSecurityServicesAPILib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("870DB356-E3B5-4233-8ACC-C5903EE7281F"), TypeIdentifier]
    public interface IToolLevelRegistration
    {
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentToolLevel();
    }
}
