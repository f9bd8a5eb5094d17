using System.Resources;

namespace Torlalor.INSITE.AftSCRSystemCleaningTest
{
    /// <summary>
    /// The test's texts, read from TestResources.resx by the names of MessageIDs.
    /// </summary>
    public static class TestResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.AftSCRSystemCleaningTest.TestResources", typeof(TestResources).Assembly));
    }
}
