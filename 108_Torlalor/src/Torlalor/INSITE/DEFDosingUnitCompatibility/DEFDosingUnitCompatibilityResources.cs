/*
 * Gives the presenter the resource manager holding the feature's localized texts; it is created on
 * the first read, and later reads return the same instance.
 */
using System.Resources;

namespace Torlalor.INSITE.DEFDosingUnitCompatibility
{
    /// <summary>
    /// The feature's texts, read from DEFDosingUnitCompatibilityResources.resx.
    /// </summary>
    public static class DEFDosingUnitCompatibilityResources
    {
        /// <summary>
        /// Null until the property is first read.
        /// </summary>
        private static ResourceManager resourceManager;

        /// <summary>
        /// The base name must match the embedded resources' name for lookups to succeed.
        /// </summary>
        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.DEFDosingUnitCompatibility.DEFDosingUnitCompatibilityResources", typeof(DEFDosingUnitCompatibilityResources).Assembly));
    }
}
