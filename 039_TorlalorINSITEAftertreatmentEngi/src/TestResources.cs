using System.Resources;

namespace Torlalor.INSITE.AftertreatmentEngineOutNOxSensorTest
{
    /// <summary>
    /// The test's texts, read from TestResources.resx by the names of MessageIDs, TestError and
    /// RunOperationEventError.
    /// </summary>
    internal static class TestResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.AftertreatmentEngineOutNOxSensorTest.TestResources", typeof(TestResources).Assembly));
    }
}
