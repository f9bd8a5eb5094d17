using System.Resources;

namespace Torlalor.INSITE.AFTParticulateMatterSensorRegenII
{
    /// <summary>
    /// The feature's texts, read from FeatureResources.resx: one a MessageID (by its name), the
    /// page's headings, the key-off message and one a FeatureError and RunOperationEventError.
    /// </summary>
    public static class FeatureResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.AFTParticulateMatterSensorRegenII.FeatureResources", typeof(FeatureResources).Assembly));
    }
}
