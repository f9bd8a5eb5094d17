/*
 * Declares how non-standard entities are evaluated by id, one at a time or as a batch, and how
 * arrays are read. Every call is bound to a data service and a source address.
 */
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.EvaluatorServices
{
    /// <summary>
    /// Reads and writes the non-standard entities (parameters and arrays the custom evaluators
    /// handle) of one connection.
    /// </summary>
    public interface INonStandardEntityEvaluator
    {
        IParameter Evaluate(IDataService dataService, int sourceAddress, int nonStandardEntityId, NonStandardEntityUserAction userAction, object data = null);

        /// <summary>
        /// Unlike the single-id form, this batch form takes no data argument and reports failing
        /// ids through failedParameters.
        /// </summary>
        IList<IParameter> Evaluate(IDataService dataService, int sourceAddress, IList<int> nonStandardEntityIds, NonStandardEntityUserAction userAction, out IList<int> failedParameters);

        IParameterValue ReadArray(IDataService dataService, int sourceAddress, int arrayId, string customArrayReader);

        IParameterValues ReadArrays(IDataService dataService, int sourceAddress, IList<int> arrayIds, string customArrayReader);
    }
}
