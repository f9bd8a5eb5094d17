/*
 * Declares a COM interface, matched to its type library by the Guid, whose one method returns a
 * COM object through an out parameter marshaled as IUnknown.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using TypeIdentifierAttribute = System.Runtime.InteropServices.TypeIdentifierAttribute;

namespace FLEXGRIDHELPERLib {
    [ComImport]
    [Guid("A54C7DFE-085A-46D9-8DED-10306917114E")]
    [TypeIdentifier]
    public interface IFlexGridHelper
    {
        [DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetLicensedFlexGrid([MarshalAs(UnmanagedType.IUnknown)] out object pUnkVsFlexGrid);
    }
}
