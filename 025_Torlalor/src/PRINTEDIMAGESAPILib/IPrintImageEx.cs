using System.Runtime.InteropServices;

namespace PRINTEDIMAGESAPILib {
    /// <summary>
    /// The shell's print call to a page: the page's data for the features-and-parameters file, and
    /// the page printed to a VSPrinter document the shell has started.
    /// </summary>
    [ComVisible(true)]
    public interface IPrintImageEx {
        void SerializeData(object pKernel, string bstrConnectionId, int ModuleID, out string bstrFnPData, int lFeatureID);

        void Print(object kernel, string connectionId, int ModuleID, VSPrinter8Lib.VSPrinter printer, int featureID);
    }
}
