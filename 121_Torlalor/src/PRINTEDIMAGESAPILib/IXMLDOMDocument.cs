/*
 * Declares a read-only xml string property, dispatch id 27, on an XML document interface
 * identified only by its GUID and type identity.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace PRINTEDIMAGESAPILib {
    // Missing Interface Types from PRINTEDIMAGESAPILib.dll
    [Guid("2933BF81-7B36-11D2-B20E-00C04F983E60")]
    [TypeIdentifier()]
    [ComImport]
    public interface IXMLDOMDocument : IXMLDOMNode {

        [DispId(27)]
        string xml {
            // The native BSTR result is marshalled to a managed string.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(27)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
