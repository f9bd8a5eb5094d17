using System;
using System.Globalization;

namespace Torlalor.INSITE.AdefSystemLeakTest
{
    /// <summary>
    /// Formats the logic's values for the page.
    /// </summary>
    public static class LogicHelper
    {
        /// <summary>
        /// A number rounded to a whole number (halves away from zero); any other text as it is.
        /// </summary>
        public static string RoundInst(string value)
        {
            double number;
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return value;
            }
            return Math.Round(number, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture);
        }
    }
}
