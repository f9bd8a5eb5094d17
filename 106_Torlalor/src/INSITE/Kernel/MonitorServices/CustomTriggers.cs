using System.Collections.Generic;

using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.Kernel.MonitorServices
{
    /// <summary>
    /// This class allows the user to manage the trigger setup for parameters being monitored.
    /// </summary>
    internal class CustomTriggers : List<ICustomTrigger>, ICustomTriggers
    {
        /// <summary>
        /// A plain List, so it allows duplicates and null entries and has no locking of its own.
        /// </summary>
        public CustomTriggers() { }
    }
}
