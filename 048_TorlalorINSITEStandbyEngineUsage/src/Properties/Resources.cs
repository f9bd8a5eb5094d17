using System.Resources;

namespace Torlalor.INSITE.StandbyEngineUsageLifeMonitor.Properties
{
}

namespace Torlalor.INSITE.StandbyEngineUsageLifeMonitor
{
    /// <summary>
    /// The feature's texts, read from Properties/Resources.resx; in the part's namespace, where
    /// the callers' "Resources" finds it before the namespaces of that name.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.StandbyEngineUsageLifeMonitor.Properties.Resources", typeof(Resources).Assembly));

        internal static string EmptyString => ResourceManager.GetString("EmptyString");
    }
}
