/*
 * Creates the ResourceManager for the FeatureResources table of this assembly on first use and
 * keeps it after that, and GlobalObjects sets it as the localized string provider's string table.
 */
using System.Resources;

namespace Torlalor.INSITE.FuelInjectorLifeCycleMonitor
{
    /// <summary>
    /// The feature's texts, read from FeatureResources.resx.
    /// </summary>
    internal static class FeatureResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager
        {
            get
            {
                return resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.FuelInjectorLifeCycleMonitor.FeatureResources", typeof(FeatureResources).Assembly));
            }
        }
    }
}
