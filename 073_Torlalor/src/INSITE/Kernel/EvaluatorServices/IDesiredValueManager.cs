namespace Torlalor.INSITE.Kernel.EvaluatorServices
{
    /// <summary>
    /// Keeps the values written to parameters, per source address and parameter id, until the
    /// controller reports them.
    /// </summary>
    public interface IDesiredValueManager
    {
        bool SetDesiredValue<T>(int sourceAddress, int parameterId, T desiredValue);

        T GetDesiredValue<T>(int sourceAddress, int parameterId);

        bool HasDesiredValue(int sourceAddress, int parameterId);

        bool ClearDesiredValue(int sourceAddress, int parameterId);
    }
}
