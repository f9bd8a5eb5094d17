/*
 * Gives the feature's localized texts through one lazily created ResourceManager over the
 * assembly's FeatureResources table.
 */
using System.Resources;

namespace Torlalor.INSITE.AFTHistoryVer2
{
    /// <summary>
    /// The feature's texts, read from FeatureResources.resx.
    /// </summary>
    public static class FeatureResources
    {
        private static ResourceManager resourceManager;

        /// <summary>
        /// Built on first read; later reads return the same instance.
        /// </summary>
        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.AFTHistoryVer2.FeatureResources", typeof(FeatureResources).Assembly));
    }
}
