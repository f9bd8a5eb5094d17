namespace Torlalor.INSITE.FuelSystemPerformanceMonitor
{
    using System.Resources;

    /// <summary>
    /// The feature's texts, read from FSPMResources.resx beside it; a key the texts do not hold
    /// shows as "#key".
    /// </summary>
    public static class FSPMLocalizedStrings
    {
        private static readonly ResourceManager Resources =
            new ResourceManager("Torlalor.INSITE.FuelSystemPerformanceMonitor.FSPMResources", typeof(FSPMLocalizedStrings).Assembly);

        /// <summary>
        /// The connection to the ECM was lost (the key was turned off).
        /// </summary>
        public static string MSG_ECM_CONN_LOST
        {
            get { return GetString("MSG_ECM_CONN_LOST"); }
        }

        /// <summary>
        /// The feature's title.
        /// </summary>
        public static string TITLE_FSPM
        {
            get { return GetString("TITLE_FSPM"); }
        }

        public static string GetString(string key)
        {
            return Resources.GetString(key) ?? "#" + key;
        }
    }
}
