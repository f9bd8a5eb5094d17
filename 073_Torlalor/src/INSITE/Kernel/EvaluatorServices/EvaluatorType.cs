namespace Torlalor.INSITE.Kernel.EvaluatorServices
{
    /// <summary>
    /// The kinds of dependency evaluator a parameter's dependencies can belong to.
    /// </summary>
    public enum EvaluatorType
    {
        Standard
    }
}
