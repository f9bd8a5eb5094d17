using System;

namespace Torlalor.JALNOTEC.CNL.SpecialFeatures
{
    /// <summary>
    /// The INSITE enumeration descriptions, for JALNOTEC features.
    /// </summary>
    public static class EnumExtensions
    {
        public static string GetDescription(this Enum value)
        {
            return Torlalor.INSITE.CNL.SpecialFeatures.EnumExtensions.GetDescription(value);
        }
    }
}
