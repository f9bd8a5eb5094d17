using System.Globalization;
using System.Resources;

namespace Torlalor.INSITE.FuelInjectorReset
{
    /// <summary>
    /// The feature's texts, read from ResourceHelpInfor.resx in the culture that Culture names;
    /// FuelInjectorResetName is the name of the text the shell looks up for the feature's name.
    /// </summary>
    public static class ResourceHelpInfor
    {
        private static ResourceManager resourceManager;

        public const string FuelInjectorResetName = "FuelInjectorResetName";

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.FuelInjectorReset.ResourceHelpInfor", typeof(ResourceHelpInfor).Assembly));

        public static CultureInfo Culture { get; set; }

        public static string Message_KeyOffEngine => ResourceManager.GetString("Message_KeyOffEngine", Culture);
    }
}
