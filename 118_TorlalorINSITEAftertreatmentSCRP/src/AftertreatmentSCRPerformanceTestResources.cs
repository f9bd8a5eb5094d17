using System.Resources;

namespace Torlalor.INSITE.AftertreatmentSCRPerformanceTest
{
    /// <summary>
    /// The test's texts, read from AftertreatmentSCRPerformanceTestResources.resx; each is named
    /// as its member of SCRPerformanceTestString.
    /// </summary>
    internal static class AftertreatmentSCRPerformanceTestResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.AftertreatmentSCRPerformanceTest.AftertreatmentSCRPerformanceTestResources", typeof(AftertreatmentSCRPerformanceTestResources).Assembly));
    }
}
