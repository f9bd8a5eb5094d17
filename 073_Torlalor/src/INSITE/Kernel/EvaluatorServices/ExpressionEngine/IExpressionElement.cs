namespace Torlalor.INSITE.Kernel.EvaluatorServices.ExpressionEngine
{
    /// <summary>
    /// A part of a rule expression that can be evaluated: a formula gives a double, a condition a
    /// bool, an expression its EvaluationState.
    /// </summary>
    public interface IExpressionElement
    {
        object Evaluate();
    }
}
