/*
 * Turns each TestString into a resource key (its number as text) and reads that key's text for the
 * current UI culture from a resource manager made on first use.
 */
using System.Globalization;
using System.Resources;

namespace Torlalor.INSITE.DEFDoserSystemHeaterTest
{
    /// <summary>
    /// The test's texts, read from DEFDoserSystemHeaterTestResources.resx; a text's key is the
    /// number of its TestString.
    /// </summary>
    internal static class DEFDoserSystemHeaterTestResources
    {
        private static ResourceManager resourceManager;

        /// <summary>
        /// Built on first access and kept for later calls.
        /// </summary>
        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.DEFDoserSystemHeaterTest.DEFDoserSystemHeaterTestResources", typeof(DEFDoserSystemHeaterTestResources).Assembly));

        public static string Key(TestString text)
        {
            // A TestString of value 12 gets the key "12", with the same digits under any culture.
            return ((int)text).ToString(CultureInfo.InvariantCulture);
        }

        public static string GetText(TestString text)
        {
            // Returns null when the resources have no entry for the key.
            return ResourceManager.GetString(Key(text), CultureInfo.CurrentUICulture);
        }
    }
}
