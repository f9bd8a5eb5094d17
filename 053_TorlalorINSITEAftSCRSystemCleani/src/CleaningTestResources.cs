using System.Resources;

namespace Torlalor.INSITE.AftSCRSystemCleaningTest
{
    /// <summary>
    /// The test's texts, read from CleaningTestResources.resx by the names of MessageIDs.
    /// </summary>
    public static class CleaningTestResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.AftSCRSystemCleaningTest.CleaningTestResources", typeof(CleaningTestResources).Assembly));
    }
}
