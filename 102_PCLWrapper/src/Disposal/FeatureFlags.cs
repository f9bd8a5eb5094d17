/*
 * Holds one process-wide static switch, Enabled, which starts out true.
 */
namespace Disposal {
    class FeatureFlags {
        /// <summary>
        /// Public and not readonly, so any code can change it at runtime.
        /// </summary>
        public static bool Enabled = true;
    }
}
