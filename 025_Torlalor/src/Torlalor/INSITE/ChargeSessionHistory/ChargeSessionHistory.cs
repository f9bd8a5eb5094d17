/*
 * Gives the charge session history feature its localized texts: one ResourceManager reads the
 * assembly's embedded resources by name, and each text property asks it for its own key.
 */
namespace Torlalor.INSITE.ChargeSessionHistory {
    using System.Resources;

    /// <summary>
    /// The feature's texts (ChargeSessionHistory.resx beside it).
    /// </summary>
    internal static class ChargeSessionHistory {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager {
            get {
                // Made on the first text asked for and kept for every later call.
                if (resourceManager == null) {
                    resourceManager = new ResourceManager("Torlalor.INSITE.ChargeSessionHistory.ChargeSessionHistory", typeof(ChargeSessionHistory).Assembly);
                }
                return resourceManager;
            }
        }

        internal static string UI_CHARGE_SESSION_HISTORY {
            // Looks up the current UI culture's text and gives null for a key the resources lack.
            get { return ResourceManager.GetString("UI_CHARGE_SESSION_HISTORY"); }
        }
    }
}
