using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.CNL.SpecialFeatures
{
    /// <summary>
    /// The host drives a feature page through this interface, in this order: SetKernel, SetHelper
    /// (the page's helper, already given the kernel), Init, then shows the page; UnLoad before it
    /// closes it. ECMPropertyPage hands each call to the override of the same name.
    /// </summary>
    [ComVisible(true)]
    public interface IECMPropertyPage
    {
        /// <summary>
        /// The kernel (IECMServices) the page works on, the host's shell (the owner of its
        /// dialogs) and the display its errors go to.
        /// </summary>
        void SetKernel(object kernel, object shell, IErrorDisplay errorDisplay);

        void SetHelper(object pUnkHelper);

        void Init(string regKeyPath);

        void UnLoad();

        void DisplayHelp();

        void CanPrint(out bool bCanPrint);

        void Print(bool bPrompt);

        void CanPrintPreview(out bool bCanPrint);

        void PrintPreview();
    }
}
