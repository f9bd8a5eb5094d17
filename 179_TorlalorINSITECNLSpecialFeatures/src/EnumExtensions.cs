using System;
using System.ComponentModel;
using System.Reflection;

namespace Torlalor.INSITE.CNL.SpecialFeatures
{
    /// <summary>
    /// Reads the descriptions features give their enumeration values.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// The text of the value's Description attribute; null when it has none.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            if (field == null)
            {
                return null;
            }
            DescriptionAttribute attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute == null ? null : attribute.Description;
        }
    }
}
