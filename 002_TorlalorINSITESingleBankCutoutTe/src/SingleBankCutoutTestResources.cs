using System.Globalization;
using System.Resources;

namespace Torlalor.INSITE.SingleBankCutoutTest
{
    /// <summary>
    /// The page's texts, read from SingleBankCutoutTestResources.resx in the culture that
    /// <see cref="Culture"/> names.
    /// </summary>
    public static class SingleBankCutoutTestResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.SingleBankCutoutTest.SingleBankCutoutTestResources", typeof(SingleBankCutoutTestResources).Assembly));

        public static CultureInfo Culture { get; set; }

        public static string GetText(string name)
        {
            return ResourceManager.GetString(name, Culture);
        }
    }
}
