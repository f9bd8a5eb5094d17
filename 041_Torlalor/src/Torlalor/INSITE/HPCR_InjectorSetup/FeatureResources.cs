using System.Resources;

namespace Torlalor.INSITE.HPCR_InjectorSetup
{
    /// <summary>
    /// The feature's texts, read from FeatureResources.resx: the page's and the work-order
    /// dialog's texts, the messages and one a FeatureError the model reports.
    /// </summary>
    public static class FeatureResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.HPCR_InjectorSetup.FeatureResources", typeof(FeatureResources).Assembly));
    }
}
