/*
 * Supplies the feature's localized texts: a ResourceManager built on first read serves each named
 * property by its key, in the culture set in Culture.
 */
using System.Globalization;
using System.Resources;

namespace Torlalor.INSITE.EngineStartStopOverride
{
    /// <summary>
    /// The feature's texts, read from EngineStartStopOverrideResources.resx in the culture that
    /// <see cref="Culture"/> names.
    /// </summary>
    public static class EngineStartStopOverrideResources
    {
        private static ResourceManager resourceManager;

        /// <summary>
        /// The base name must equal the embedded resource's full name, or lookups throw
        /// MissingManifestResourceException.
        /// </summary>
        public static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Torlalor.INSITE.EngineStartStopOverride.EngineStartStopOverrideResources", typeof(EngineStartStopOverrideResources).Assembly));

        /// <summary>
        /// When null, lookups fall back to the thread's current UI culture; set it before reading
        /// texts to get another language.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each property looks its key up at every read; a key absent from the table gives null.
        /// </summary>
        public static string EngineRunningTimeRemaining => ResourceManager.GetString("EngineRunningTimeRemaining", Culture);

        public static string EngineSpeed => ResourceManager.GetString("EngineSpeed", Culture);

        public static string EngineStartStopState => ResourceManager.GetString("EngineStartStopState", Culture);

        public static string MsgSWTHardwareNotInitialized => ResourceManager.GetString("MsgSWTHardwareNotInitialized", Culture);

        public static string NotAvailablePlaceholder => ResourceManager.GetString("NotAvailablePlaceholder", Culture);

        public static string OperatorIntent => ResourceManager.GetString("OperatorIntent", Culture);
    }
}
