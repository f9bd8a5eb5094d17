using System.Resources;

namespace Torlalor.INSITE.EngineFuelSupplyPumpOverrideTest
{
    /// <summary>
    /// The test's texts, read from TestResources.resx by the names of MessageIDs.
    /// </summary>
    internal static class TestResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.EngineFuelSupplyPumpOverrideTest.TestResources", typeof(TestResources).Assembly));
    }
}
