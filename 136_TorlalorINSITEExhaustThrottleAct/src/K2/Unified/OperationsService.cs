using System;
using System.Collections.Generic;
using System.Globalization;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.K2.Automation.Common;
using Torlalor.K2.Utilities.DataStructures;
using Torlalor.SI.Error;

namespace Torlalor.K2.Unified
{
    /// <summary>
    /// Runs an operation on the ECM through the ECU data service, on the caller's thread: the
    /// ECM's answer 0 is a success, whose output values the operation's output item reads; any
    /// other answer, or a run that does not reach the ECM, is an error.
    /// </summary>
    internal class OperationsService : IOperationsV2
    {
        private const int OperationSuccess = 0;

        private readonly IECUDataService dataService;

        public OperationsService(IECUDataService dataService)
        {
            this.dataService = dataService;
        }

        /// <summary>
        /// The output is given once: an ECM's answer holds all of it, so what the callbacks answer
        /// (whether they expect more) ends nothing here.
        /// </summary>
        public void RunOperation(OperationKey operation, object ecu, OperationParameter[] parameters,
            Func<Dictionary<string, object>, bool> handleOutput, Func<Dictionary<string, object>, bool> handleError)
        {
            IECUDataService service = ecu as IECUDataService ?? dataService;
            IParameterValueGroup inputs = new ParameterValueGroup();
            foreach (OperationParameter parameter in parameters ?? new OperationParameter[0])
            {
                inputs.Add(parameter.Id, parameter.Value);
            }

            int result;
            IGroup outputs;
            try
            {
                result = service.ExecuteOperation(operation.Id, inputs, out outputs);
            }
            catch (Exception ex)
            {
                handleError(Error(new OperationError(OperationError.NotRun, ex.Message)));
                return;
            }

            if (result != OperationSuccess)
            {
                handleError(Error(new OperationError(result, string.Format(CultureInfo.InvariantCulture,
                    "The ECM answered operation {0} with {1}.", operation.Id, result))));
                return;
            }

            var values = new List<object>();
            for (int i = 0; outputs != null && i < outputs.Count; i++)
            {
                values.Add(outputs[i].RawValue);
            }
            var item = (OutputItem)Activator.CreateInstance(operation.OutputType);
            item.Read(values);
            handleOutput(new Dictionary<string, object> { { operation.OutputType.Name, new List<object> { item } } });
        }

        private static Dictionary<string, object> Error(OperationError error)
        {
            return new Dictionary<string, object> { { "Error", error } };
        }
    }
}
