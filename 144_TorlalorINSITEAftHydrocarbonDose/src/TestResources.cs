using System.Resources;

namespace Torlalor.INSITE.AftHydrocarbonDoserSysTest
{
    /// <summary>
    /// The test's texts, read from TestResources.resx; each is named as its member of MessageIDs.
    /// </summary>
    internal static class TestResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.AftHydrocarbonDoserSysTest.TestResources", typeof(TestResources).Assembly));
    }
}
