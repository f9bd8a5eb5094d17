using System.Linq;
using Torlalor.INSITE.CNL.CSSHelperComponent.Forms;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.AlternatorFeedbackMonitorVer2
{
    /// <summary>
    /// The services a page helper has, by the interface asked for: the ECU data service, the
    /// kernel (as any interface it serves), its metadata services, a monitor service of the
    /// helper's connection (made on first use, given back by Release) and the CSS helper component.
    /// Null for one it does not have.
    /// </summary>
    internal sealed class ServiceRegistry
    {
        private readonly ECMPropertyPageHelper helper;
        private IMonitorService monitorService;

        public ServiceRegistry(ECMPropertyPageHelper helper)
        {
            this.helper = helper;
        }

        public T GetService<T>() where T : class
        {
            if (typeof(T) == typeof(IMonitorService))
            {
                if (monitorService == null && helper.ECMServices != null)
                {
                    monitorService = helper.ECMServices.MonitorServices.Add(helper.ConnectionId);
                }
                return (T)monitorService;
            }
            if (typeof(T) == typeof(ICSSHelperComponentContracts))
            {
                return (T)(object)new CSSHelperComponentContracts();
            }
            object[] services = { helper.Services, helper.ECMServices, helper.ECMServices == null ? null : helper.ECMServices.MetadataServices };
            return services.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Stops the monitor service and gives it back to the kernel.
        /// </summary>
        public void Release()
        {
            if (monitorService != null)
            {
                if (monitorService.IsActive)
                {
                    monitorService.StopMonitoring();
                }
                helper.ECMServices.MonitorServices.Remove(monitorService.Id);
                monitorService = null;
            }
        }
    }
}
