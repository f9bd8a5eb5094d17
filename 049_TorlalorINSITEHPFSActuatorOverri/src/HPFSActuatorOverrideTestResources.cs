/*
 * Hands out the test's texts through one ResourceManager over this assembly's embedded resources,
 * made on first read and then kept.
 */
using System.Resources;

namespace Torlalor.INSITE.HPFSActuatorOverrideTest
{
    /// <summary>
    /// The test's texts, read from HPFSActuatorOverrideTestResources.resx.
    /// </summary>
    internal static class HPFSActuatorOverrideTestResources
    {
        private static ResourceManager resourceManager;

        /// <summary>
        /// The base name must match the embedded resource's full name, or every lookup throws
        /// MissingManifestResourceException.
        /// </summary>
        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.HPFSActuatorOverrideTest.HPFSActuatorOverrideTestResources", typeof(HPFSActuatorOverrideTestResources).Assembly));
    }
}
