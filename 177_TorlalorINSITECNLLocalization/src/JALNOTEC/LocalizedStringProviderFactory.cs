using System.Globalization;

namespace Torlalor.JALNOTEC.CNL.Localization
{
    /// <summary>
    /// Hands out an add-in's localized string provider bound to a culture.
    /// </summary>
    public static class LocalizedStringProviderFactory
    {
        /// <summary>
        /// The provider, reading its texts in the given culture (null: the user's).
        /// </summary>
        public static ILocalizedStringProvider Create(LocalizedStringProvider provider, CultureInfo culture)
        {
            provider.Culture = culture;
            return provider;
        }
    }
}
