using System.Resources;

namespace Torlalor.Insite.AftDEFDoserPumpManualOverrideTest
{
    /// <summary>
    /// The test's texts, read from TestResources.resx: the presenter's keys, and the messages
    /// named as their members of MessageIDs.
    /// </summary>
    internal static class TestResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.Insite.AftDEFDoserPumpManualOverrideTest.TestResources", typeof(TestResources).Assembly));
    }
}
