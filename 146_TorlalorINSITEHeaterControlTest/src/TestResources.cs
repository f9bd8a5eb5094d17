using System.Resources;

namespace Torlalor.INSITE.HeaterControlTest
{
    /// <summary>
    /// The test's texts, read from TestResources.resx by the numbers of MessageIDs.
    /// </summary>
    internal static class TestResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.HeaterControlTest.TestResources", typeof(TestResources).Assembly));
    }
}
