/*
 * Declares a COM helper interface, matched by its GUID, that reports whether a printer is
 * available and hands back a grid control object.
 */
namespace FLEXGRIDHELPERLib
{
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("A54C7DFE-085A-46D9-8DED-10306917114E")]
    public interface IFlexGridHelper
    {
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool IsPrinterAvailable();
        /// <summary>
        /// The out value is marshalled as a bare IUnknown, so it arrives as an untyped object that
        /// the caller must cast to a grid interface before using it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetLicensedFlexGrid([System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] out object pUnkVsFlexGrid);
    }
}
