using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.MonitorServices
{
    /// <summary>
    /// Evaluates the values a monitored item hands a client: the client's active evaluator, or the
    /// evaluator of a performance test.
    /// </summary>
    internal interface IEvaluator
    {
        /// <summary>The evaluator's key among the clients of a monitored item.</summary>
        int Key { get; }

        int CustomTriggerId { get; }

        /// <summary>The statistics a performance test gathered so far.</summary>
        object Statistics { get; }

        /// <summary>Told of each valid value, by its source address; null when none.</summary>
        IUpdateStatusService UpdateStatusService { get; }

        object Evaluate(int parameterId, object value);

        IEnumerable<object> GetParameterKeys();

        object GetParameter(object parameterKey);

        void ClearParameterValueForNonStandardEvaluation();
    }

    /// <summary>Keeps the status of the ECUs whose values were read.</summary>
    internal interface IUpdateStatusService
    {
        void UpdateStatusData(int sourceAddress);
    }
}
