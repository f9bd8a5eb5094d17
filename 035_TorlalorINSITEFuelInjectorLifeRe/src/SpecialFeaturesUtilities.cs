using System;
using System.Globalization;

namespace Torlalor.INSITE.FuelInjectorLifeReset
{
    /// <summary>
    /// Conversions of the ECM's raw codes for display.
    /// </summary>
    internal static class SpecialFeaturesUtilities
    {
        /// <summary>
        /// The value as unsigned hex of at least the given number of digits ("0x" and the digits).
        /// </summary>
        public static string ConvertUnsignedToHex(int value, int digits)
        {
            return "0x" + unchecked((uint)value).ToString("X" + digits, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The enumeration value (decimal, as the metadata's enumerations key their values) that a
        /// hex code names.
        /// </summary>
        public static string GetEnumValueString(object hexValue)
        {
            string hex = Convert.ToString(hexValue, CultureInfo.InvariantCulture).Trim();
            if (hex.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                hex = hex.Substring(2);
            }
            return uint.Parse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }
    }
}
