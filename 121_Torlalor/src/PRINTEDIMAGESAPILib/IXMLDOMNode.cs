using System.Runtime.InteropServices;

namespace PRINTEDIMAGESAPILib {
    /// <summary>
    /// The XML DOM node interface IXMLDOMDocument derives from; none of its members is called.
    /// </summary>
    [Guid("2933BF80-7B36-11D2-B20E-00C04F983E60")]
    [TypeIdentifier()]
    [ComImport]
    public interface IXMLDOMNode {
    }
}
