/*
 * Loads the feature's texts through one ResourceManager, kept in a static field.
 */
using System.Resources;

namespace Torlalor.INSITE.NOxControlDiagnosticHistory
{
    /// <summary>
    /// The feature's texts, read from FeaturesResources.resx.
    /// </summary>
    public static class FeaturesResources
    {
        private static ResourceManager resourceManager;

        /// <summary>
        /// Built on first read and reused after that; the base name must match the embedded
        /// resource's name.
        /// </summary>
        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.NOxControlDiagnosticHistory.FeaturesResources", typeof(FeaturesResources).Assembly));
    }
}
