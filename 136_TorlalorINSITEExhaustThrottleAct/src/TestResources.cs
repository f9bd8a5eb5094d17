using System.Resources;

namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
    /// <summary>
    /// The test's texts, read from TestResources.resx: the messages of MessageIDs under their
    /// numbers, the errors under their names.
    /// </summary>
    internal static class TestResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.ExhaustThrottleActuatorTest.TestResources", typeof(TestResources).Assembly));
    }
}
