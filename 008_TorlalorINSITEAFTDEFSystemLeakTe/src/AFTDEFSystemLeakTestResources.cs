using System.Globalization;
using System.Resources;

namespace Torlalor.INSITE.AFTDEFSystemLeakTest
{
    /// <summary>
    /// The test's texts, read from AFTDEFSystemLeakTestResources.resx; a text's key is the number of its
    /// TestString.
    /// </summary>
    internal static class AFTDEFSystemLeakTestResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.AFTDEFSystemLeakTest.AFTDEFSystemLeakTestResources", typeof(AFTDEFSystemLeakTestResources).Assembly));

        public static string Key(TestString text)
        {
            return ((int)text).ToString(CultureInfo.InvariantCulture);
        }

        public static string GetText(TestString text)
        {
            return ResourceManager.GetString(Key(text), CultureInfo.CurrentUICulture);
        }
    }
}
