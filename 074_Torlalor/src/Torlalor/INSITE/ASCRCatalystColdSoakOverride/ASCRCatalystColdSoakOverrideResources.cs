using System.Resources;

namespace Torlalor.INSITE.ASCRCatalystColdSoakOverride
{
    /// <summary>
    /// The feature's texts, read from ASCRCatalystColdSoakOverrideResources.resx by name (a status
    /// by its FeatureStatus name).
    /// </summary>
    internal static class ASCRCatalystColdSoakOverrideResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.ASCRCatalystColdSoakOverride.ASCRCatalystColdSoakOverrideResources", typeof(ASCRCatalystColdSoakOverrideResources).Assembly));
    }
}
