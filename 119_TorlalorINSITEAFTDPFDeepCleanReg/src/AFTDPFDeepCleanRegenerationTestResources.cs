using System.Resources;

namespace Torlalor.INSITE.AFTDPFDeepCleanRegenerationTest
{
    /// <summary>
    /// The test's texts, read from AFTDPFDeepCleanRegenerationTestResources.resx; each is named as
    /// its member of AFTDPFDeepCleanRegenerationTestString, AFTDPFDeepCleanRegenerationTestSupport
    /// or AFTDPFDeepCleanRegenerationTestStatus.
    /// </summary>
    internal static class AFTDPFDeepCleanRegenerationTestResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.AFTDPFDeepCleanRegenerationTest.AFTDPFDeepCleanRegenerationTestResources", typeof(AFTDPFDeepCleanRegenerationTestResources).Assembly));
    }
}
