/*
 * Executes a named operation with dictionary inputs on one source address and protocol, giving an
 * int result and out parameter values.
 */
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    public interface IOperator
    {
        int ExecuteOperation(string operationName, IDictionary<object, object> inputArgs, int sourceAddress, Torlalor.INSITE.Kernel.ECMServicesCommonTypes.Protocol protocol, out IParameterValues paramValues);

    }
}
