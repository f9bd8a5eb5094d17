using System.Resources;

namespace Torlalor.INSITE.AFTParticulateSensorRegen
{
    /// <summary>
    /// The page's texts, read from AFTParticulateSensorRegenResources.resx: each status under its
    /// ParticulateSensorRegenStatus name.
    /// </summary>
    internal static class AFTParticulateSensorRegenResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.AFTParticulateSensorRegen.AFTParticulateSensorRegenResources", typeof(AFTParticulateSensorRegenResources).Assembly));
    }
}
