using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Torlalor.K2.Automation.Common;
using Torlalor.K2.Automation.Interfaces;

namespace Torlalor.INSITE.Unified.Factory
{
    /// <summary>
    /// A CNL item's request: an operation of the ECM with its parameters, run through the kernel's
    /// operations service on the handler's queue.
    /// </summary>
    public class CNLRequest : ICNLRequest
    {
        private readonly OperationKey operation;

        private readonly OperationParameter[] parameters;

        public CNLRequest(OperationKey operation, params OperationParameter[] parameters)
        {
            this.operation = operation;
            this.parameters = parameters;
        }

        public void ExecuteByOperation(IInsite kernel, IQueuedHandler handler,
            Func<Dictionary<string, IList>, bool> handleOutput, Func<Dictionary<string, object>, bool> handleError)
        {
            handler.Enqueue(() => kernel.GetService<IOperationsV2>().RunOperation(operation, null, parameters,
                output => handleOutput(output.ToDictionary(item => item.Key, item => (IList)item.Value)), handleError));
        }
    }
}
