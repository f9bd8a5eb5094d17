using System.Resources;

namespace Torlalor.INSITE.ExtThrottleActuatorInstallCalibrateTest
{
    /// <summary>
    /// The test's texts, read from TestResources.resx by the numbers of MessageIDs and by the keys
    /// of the presenter's error messages.
    /// </summary>
    internal static class TestResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.ExtThrottleActuatorInstallCalibrateTest.TestResources", typeof(TestResources).Assembly));
    }
}
