// TEMPORARY declarations for helper SPECIAL (179_TorlalorINSITECNLSpecialFeatures): types other
// helpers own, with only what 179 uses. The lead replaces them with their owners' types at merge.
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.CNL.Monitors
{
    // COMMON: the monitor manager a helper hands out through GetSubSystem.
    public interface IMonitorManager
    {
    }

    // COMMON: made by ECMPropertyPageHelper over the kernel's monitor service of the feature's
    // connection and the feature's ECU.
    public class MonitorManager : IMonitorManager
    {
        public MonitorManager(IMonitorService monitorService, int ecuId)
        {
        }
    }
}
