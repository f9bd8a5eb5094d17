/*
 * Supplies one ResourceManager for the test's texts; it is created on first read and reused on
 * every later read.
 */
using System.Resources;

namespace Torlalor.INSITE.AdefSystemLeakTestVer2
{
    /// <summary>
    /// The test's texts, read from TestResources.resx.
    /// </summary>
    internal static class TestResources
    {
        private static ResourceManager resourceManager;

        /// <summary>
        /// Looks up texts under this base name, in the assembly that holds TestResources.
        /// </summary>
        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.AdefSystemLeakTestVer2.TestResources", typeof(TestResources).Assembly));
    }
}
