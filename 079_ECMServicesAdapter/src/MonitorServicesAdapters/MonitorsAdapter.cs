using System.Runtime.InteropServices;

namespace ECMServicesAdapter.MonitorServicesAdapters
{
    /// <summary>
    /// The monitors of a monitor service, for legacy clients; wraps the kernel's monitor service.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class MonitorsAdapter : ECMSERVICESAPILib.IMonitors
    {
        private Torlalor.INSITE.Kernel.ECMServicesAPI.IMonitorService monitorService;

        public MonitorsAdapter(Torlalor.INSITE.Kernel.ECMServicesAPI.IMonitorService adaptee)
        {
            monitorService = adaptee;
        }
    }
}
