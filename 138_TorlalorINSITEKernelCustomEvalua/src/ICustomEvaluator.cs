/*
 * Declares the contract for an evaluator that receives a data service, source address and
 * communication collaborators, then evaluates user actions on entities and returns parameter
 * values.
 */
using System.Collections.Generic;
using Torlalor.INSITE.Kernel;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.MetadataServices;


namespace Torlalor.INSITE.Kernel.CustomEvaluators
{
    public interface ICustomEvaluator
    {
        void Initialize(IDataService dataService, int sourceAddress);

        /// <summary>
        /// These collaborators are set-only, so callers can inject them but cannot read them back
        /// through this interface.
        /// </summary>
        IConnection Connection { set; }
        IConnector Connector { set; }
        IReader Reader { set; }
        IWriter Writer { set; }
        IOperator Operator { set; }
        IList<int> LoggerEntityIds { set; }
        object Evaluate(int entityId, NonStandardEntityUserAction userAction, object actionData);

        /// <summary>
        /// Failed parameter ids come back through the out list alongside the returned values.
        /// </summary>
        IParameterValues ReadAllParameters(out IList<int> failedParameters);

        IParameterValues ReadArrays(IList<int> arrayIds);
    }
}
