using System.Collections.Generic;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.DataServices.DataDefinitions;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.DataServices
{
    /// <summary>
    /// Runs the ECU's operations through the communication layer's operator; an operation is
    /// known to the ECU by its name (the operation's name in the parameter metadata).
    /// </summary>
    internal class OperationExecutioner
    {
        private IConnection _connection;
        private IOperator _operator;
        private ParameterFactory _parameterFactory;

        public OperationExecutioner(IConnection connection, IOperator operExec, ParameterFactory parameterFactory)
        {
            _connection = connection;
            _operator = operExec;
            _parameterFactory = parameterFactory;
        }

        /// <summary>
        /// Runs the operation with its input parameters; returns the ECU's result code (0 for
        /// success) and gives the output parameters.
        /// </summary>
        public int ExecuteOperation(int sourceAddress, int operationId, IParameterValueGroup inputArgs, out IGroup outParams)
        {
            var arguments = new Dictionary<object, object>();
            if (inputArgs != null)
            {
                foreach (KeyValuePair<int, object> inputArg in inputArgs)
                {
                    arguments.Add(inputArg.Key, inputArg.Value);
                }
            }

            IParameterValues outValues;
            int result = _operator.ExecuteOperation(_parameterFactory.GetParameterNameFromParameterId(sourceAddress, operationId), arguments, sourceAddress,
                ParameterFactory.GetProtocol(_connection), out outValues);

            Group group = _parameterFactory.CreateGroup(operationId);
            if (outValues != null)
            {
                foreach (IParameterValue value in outValues)
                {
                    group.Add(_parameterFactory.CreateParameter(sourceAddress, value.ParameterAs<int>(), value));
                }
            }
            outParams = group;
            return result;
        }

        public void Dispose()
        {
        }
    }
}
