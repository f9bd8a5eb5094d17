/*
 * A leaf of the formula tree: a number parsed once at construction, or a name looked up in the
 * ValueStore each time it is evaluated.
 */
using System.Globalization;

namespace Torlalor.INSITE.Kernel.EvaluatorServices.FormulaEngine
{
    partial class FormulaLiteral : FormulaElement
    {
        private object _literalValue;
        private bool _isNumeric;

        public FormulaLiteral(string symRepresentation)
            : base(symRepresentation)
        {
            double result;
            // Text that fails to parse, following the invariant culture, is treated as a value name.
            _isNumeric = double.TryParse(symRepresentation, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result);
            // Holds the parsed number boxed, e.g. "1,000.5" gives 1000.5 and "1e3" gives 1000; on
            // failure it is 0 and never read.
            _literalValue = result;
        }

        public override double Evaluate(ValueStore valueStore)
        {
            if (_isNumeric)
            {
                return (double)_literalValue;
            }
            else
            {
                return valueStore.GetValue(SymbolicRepresentation);
            }
        }
    }
}
