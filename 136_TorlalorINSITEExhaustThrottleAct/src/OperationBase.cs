/*
 * Runs one kernel operation as soon as it is constructed. It fetches the IOperationsV2 service,
 * copies the given parameters into an array and starts the operation with the caller's output and
 * error callbacks, which receive the result dictionaries.
 */
using Torlalor.K2.Automation.Common;
using Torlalor.SI.Error;
using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
    internal class OperationBase
    {
        private readonly IOperationsV2 operationsService;

        public OperationBase(IInsite Kernel, dynamic operation, Func<Dictionary<string, object>, bool> handleOperationOutput, Func<Dictionary<string, object>, bool> handleOperationError, params OperationParameter[] parameters)
        {
            operationsService = Kernel.GetService<IOperationsV2>();
            List<OperationParameter> parameterList = new List<OperationParameter>();

            // A null params array runs the operation with an empty parameter array.
            if (parameters != null)
            {
                foreach (var curParam in parameters)
                {
                    parameterList.Add(curParam);
                }
            }
            // Cast the Operation ReferenceType object so OperationReference has expected members.
            var operationReference = operation as OperationKey;
            operationsService.RunOperation(operationReference, null, parameterList.ToArray(), handleOperationOutput, handleOperationError);
        }
    }
}
