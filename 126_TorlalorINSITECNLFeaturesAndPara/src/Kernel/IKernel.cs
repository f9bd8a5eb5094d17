using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel
{
    /// <summary>
    /// The automation services the host's kernel hands out by name.
    /// </summary>
    public enum AutomationServices
    {
        Common,
        ecmServices
    }

    /// <summary>
    /// The host's kernel as a common-layer object receives it (passed as object to COM callers): it
    /// loads its automation services and hands them out. ecmServices is the kernel's ECMServices.
    /// </summary>
    [ComVisible(true)]
    public interface IKernel
    {
        object GetAutomationService(AutomationServices service);

        void LoadAutomationServices(AutomationServices service, object configuration);
    }
}
