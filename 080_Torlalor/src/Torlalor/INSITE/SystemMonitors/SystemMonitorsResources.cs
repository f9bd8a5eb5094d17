/*
 * Gives access to this assembly's SystemMonitorsResources resources, creating one ResourceManager
 * on first use and reusing it afterwards.
 */
using System.Resources;

namespace Torlalor.INSITE.SystemMonitors
{
    /// <summary>
    /// The page's texts, read from SystemMonitorsResources.resx.
    /// </summary>
    public static class SystemMonitorsResources
    {
        private static ResourceManager resourceManager;

        /// <summary>
        /// The first read finds the field null and stores a new manager, and later reads return
        /// that same instance.
        /// </summary>
        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.SystemMonitors.SystemMonitorsResources", typeof(SystemMonitorsResources).Assembly));
    }
}
