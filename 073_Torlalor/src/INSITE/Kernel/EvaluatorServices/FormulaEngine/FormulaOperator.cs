/*
 * Base of operator nodes, which keep no source text.
 */
namespace Torlalor.INSITE.Kernel.EvaluatorServices.FormulaEngine
{
    abstract partial class FormulaOperator : FormulaElement
    {
        protected FormulaOperator()
            : base(null)
        {
        }
    }
}
