using System.Resources;

namespace Torlalor.INSITE.AirHandlingPerformanceTest
{
    /// <summary>
    /// The test's texts, read from TestResources.resx: the messages by the numbers of MessageIDs,
    /// the grid's names and descriptions by their names.
    /// </summary>
    internal static class TestResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.AirHandlingPerformanceTest.TestResources", typeof(TestResources).Assembly));
    }
}
