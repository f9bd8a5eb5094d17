using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Torlalor.INSITE.Kernel.EvaluatorServices.ExpressionEngine
{
    /// <summary>
    /// Reads the tokens of rule expressions: numbers with an optional type code (d, f, m), hex
    /// numbers written 0x..., and numeric results as bools.
    /// </summary>
    internal static class ExpressionExtensions
    {
        private static readonly Regex DoubleWithTypeCode = new Regex(@"^[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?[dDfFmM]?$");

        private static readonly Regex Hex = new Regex(@"^0[xX][0-9a-fA-F]+$");

        public static bool IsDoubleWithTypeCode(this string token)
        {
            return DoubleWithTypeCode.IsMatch(token);
        }

        public static double ToDouble(this string token)
        {
            return double.Parse(token.TrimEnd('d', 'D', 'f', 'F', 'm', 'M'), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public static bool IsHex(this string token)
        {
            return Hex.IsMatch(token);
        }

        /// <summary>
        /// Any nonzero value is true.
        /// </summary>
        public static bool NumericToBool(this double value)
        {
            return value != 0.0;
        }
    }
}
