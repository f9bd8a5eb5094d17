using System.Resources;

namespace Torlalor.INSITE.AddIns.FAT.FATAddin.Presenter
{
    /// <summary>
    /// The factory test's texts, read from FATResources.resx by name.
    /// </summary>
    internal static class FATResources
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.AddIns.FAT.FATAddin.Presenter.FATResources", typeof(FATResources).Assembly));
    }
}
