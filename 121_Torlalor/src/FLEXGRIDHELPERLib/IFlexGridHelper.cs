/*
 * Declares a COM interface by type identity whose single method hands back, as an IUnknown
 * reference, a flex grid object from the helper component.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

// FLEXGRIDHELPERLib missing classes.

namespace FLEXGRIDHELPERLib {
    /// <summary> 
    /// FlexGridHelper.FlexGridHelperClass CoClass (IFlexGridHelper interface) 
    /// </summary> 
    [Guid("A54C7DFE-085A-46D9-8DED-10306917114E")]
    [TypeIdentifier]
    [ComImport]
    public interface IFlexGridHelper {
        /// <summary>
        /// The object arrives through an out parameter and is marshalled as a raw IUnknown, so the
        /// caller casts it to a typed grid interface.
        /// </summary>
        [DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall)]

        void GetLicensedFlexGrid([MarshalAs(UnmanagedType.IUnknown)] out object pUnkVsFlexGrid);
    }
}
