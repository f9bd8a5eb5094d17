using System;

namespace Torlalor.JALNOTEC.CNL.Localization
{
    /// <summary>
    /// The localized string provider of the JALNOTEC add-ins: the INSITE one, which also looks a
    /// text up by a string id enumeration value.
    /// </summary>
    public interface ILocalizedStringProvider : Torlalor.INSITE.CNL.Localization.ILocalizedStringProvider
    {
        /// <summary>
        /// The text named like the enumeration value.
        /// </summary>
        string GetString(Enum id);
    }
}
