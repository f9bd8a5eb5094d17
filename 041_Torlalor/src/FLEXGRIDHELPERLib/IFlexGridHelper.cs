/*
 * Imported COM interface, matched by its GUID through type equivalence, that reports whether a
 * printer is available and returns a grid object as an IUnknown out parameter; both calls run
 * inside the COM object.
 */
namespace FLEXGRIDHELPERLib
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;

    [ComImport, Guid("A54C7DFE-085A-46D9-8DED-10306917114E"), TypeIdentifier]
    public interface IFlexGridHelper
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(13)]
        bool IsPrinterAvailable();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x11)]
        void GetLicensedFlexGrid([MarshalAs(UnmanagedType.IUnknown)] out object pUnkVsFlexGrid);
    }
}
