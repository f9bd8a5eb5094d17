using System.Resources;

namespace Torlalor.INSITE.CNL.Localization
{
    /// <summary>
    /// Gives an add-in its texts in the user's language, read from the add-in's own resources.
    /// </summary>
    public interface ILocalizedStringProvider
    {
        /// <summary>
        /// The add-in's resource table the texts are read from.
        /// </summary>
        ResourceManager StringTable { get; set; }

        /// <summary>
        /// The text with the given name.
        /// </summary>
        string GetString(string id);

        /// <summary>
        /// The text with the given name.
        /// </summary>
        string GetLocalizedString(string id);
    }
}
