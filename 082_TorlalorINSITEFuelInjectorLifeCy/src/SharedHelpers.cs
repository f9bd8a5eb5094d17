using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.FuelInjectorLifeCycleMonitor;
using Torlalor.INSITE.Shared.Types;

namespace Torlalor.INSITE.Shared.Helpers
{
    /// <summary>
    /// How a feature's data file and print are laid out.
    /// </summary>
    public static class SpecialFeatureFileLayout
    {
        /// <summary>Separates the lines of a feature's text print.</summary>
        public const char LineBreak = '\n';
    }

    /// <summary>
    /// Texts of quantities.
    /// </summary>
    public static class FeatureCommons
    {
        /// <summary>
        /// The unit a value is shown in: none for a quantity the ECM did not give.
        /// </summary>
        public static string GetUnitText(QuantityState quantity)
        {
            return quantity != null && quantity.Supported ? quantity.Unit : string.Empty;
        }
    }

    /// <summary>
    /// Texts of the feature the page shows.
    /// </summary>
    public static class CommonFeatureUtils
    {
        /// <summary>
        /// What the module's information tells, headed by the feature's title when asked.
        /// </summary>
        public static string ModuleDescription(bool withTitle)
        {
            ILocalizedStringProvider texts = GlobalObjects.CommonLocalizedStringProvider;
            string description = texts.GetLocalizedString("ModuleDescription");
            return withTitle ? texts.GetLocalizedString("Title") + SpecialFeatureFileLayout.LineBreak + description : description;
        }
    }

    public static class LocalizedStringProviderExtensions
    {
        /// <summary>
        /// The text named by the default's own text; false (and no text) when the table has none.
        /// </summary>
        public static bool GetString(this ILocalizedStringProvider provider, out string result, object defaultString)
        {
            string id = defaultString.ToString();
            string text = provider.GetString(id);
            result = text == "#" + id ? null : text;
            return result != null;
        }
    }
}
