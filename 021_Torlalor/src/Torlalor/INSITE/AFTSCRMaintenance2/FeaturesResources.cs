/*
 * Creates on first use the one resource manager that both the view and the presenter use as their
 * string table.
 */
using System.Resources;

namespace Torlalor.INSITE.AFTSCRMaintenance2
{
    /// <summary>
    /// The feature's texts, read from FeaturesResources.resx.
    /// </summary>
    public static class FeaturesResources
    {
        /// <summary>
        /// Null until ResourceManager is first read.
        /// </summary>
        private static ResourceManager resourceManager;

        /// <summary>
        /// The base name with the assembly selects which embedded resources the manager reads.
        /// </summary>
        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.AFTSCRMaintenance2.FeaturesResources", typeof(FeaturesResources).Assembly));
    }
}
