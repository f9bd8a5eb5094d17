/*
 * Serves the feature's texts through one ResourceManager, created on first use from this
 * assembly's FeaturesResources resources.
 */
using System.Resources;

namespace Torlalor.INSITE.HighSulphurFuelHistory
{
    /// <summary>
    /// The feature's texts, read from FeaturesResources.resx.
    /// </summary>
    public static class FeaturesResources
    {
        private static ResourceManager resourceManager;

        /// <summary>
        /// The first read stores the manager in the field; later reads return that same instance.
        /// </summary>
        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.HighSulphurFuelHistory.FeaturesResources", typeof(FeaturesResources).Assembly));
    }
}
