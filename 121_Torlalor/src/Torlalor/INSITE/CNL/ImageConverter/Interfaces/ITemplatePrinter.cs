/*
 * COM-visible contract: set up from a template file path, then print with kernel, image XML and
 * printer objects.
 */
using System.Runtime.InteropServices;
using Torlalor.INSITE.Kernel;
using PRINTEDIMAGESAPILib;

namespace Torlalor.INSITE.CNL.ImageConverter.Interfaces
{
    [GuidAttribute("C103A4FE-166F-4879-8A4D-E214ADFC0B61")]
    [ComVisible(true)]
    public interface ITemplatePrinter
    {
        void Initialize(string templateFilePath);


        void Print(object kernel, IXMLDOMDocument pImageXML, object pPrinter);
    }
}
