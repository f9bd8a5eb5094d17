using System.Globalization;
using System.Resources;

namespace Torlalor.INSITE.CNL.Localization
{
    /// <summary>
    /// Reads an add-in's texts from its resource table, in the culture it is bound to or else in
    /// the user's. A text the table does not hold (or no table at all) comes back as "#" and its
    /// name, so it shows on screen rather than failing.
    /// </summary>
    public class LocalizedStringProvider : ILocalizedStringProvider
    {
        public LocalizedStringProvider()
        {
        }

        public ResourceManager StringTable { get; set; }

        /// <summary>
        /// The culture the texts are read in; null for the user's.
        /// </summary>
        internal CultureInfo Culture { get; set; }

        public string GetString(string id)
        {
            return GetLocalizedString(id);
        }

        public string GetLocalizedString(string id)
        {
            string text = null;
            if (StringTable != null && id != null)
            {
                try
                {
                    text = StringTable.GetString(id, Culture ?? CultureInfo.CurrentUICulture);
                }
                catch (MissingManifestResourceException)
                {
                    // The table names resources the assembly does not hold.
                }
            }
            return text ?? "#" + id;
        }
    }
}
