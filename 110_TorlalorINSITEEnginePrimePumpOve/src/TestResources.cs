using System.Resources;

namespace Torlalor.INSITE.EnginePrimePumpOverrideTest
{
    /// <summary>
    /// The test's texts, read from TestResources.resx by the names of MessageIDs.
    /// </summary>
    internal static class TestResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.EnginePrimePumpOverrideTest.TestResources", typeof(TestResources).Assembly));
    }
}
