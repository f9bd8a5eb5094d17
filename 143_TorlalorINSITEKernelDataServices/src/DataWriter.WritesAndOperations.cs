using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Torlalor.INSITE.Kernel.DataServicesPreGTIS45.DataDefinitions;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45
{
    internal partial class DataWriter : ISubject
    {
        /// <summary>
        /// Writes the value to the ECU (a display value is first made raw) and keeps it as the
        /// parameter's value; the ECU's refusal comes back as the writer's exception.
        /// </summary>
        private IParameter _WriteParameter(int sourceAddress, int parameterId, object paramValue, bool valueIsRaw)
        {
            Parameter parameter = _parameterFactory.GetParameter(sourceAddress, parameterId);
            object rawValue = valueIsRaw ? paramValue
                : ValueConverter.GetRawValue<object>(parameter.Definition, System.Convert.ToString(paramValue, CultureInfo.InvariantCulture), _connection.ConnectionId, sourceAddress);
            bool written;
            lock (_connection)
            {
                written = _writer.SetParameterValue(parameterId, rawValue, sourceAddress, Protocols.GetProtocol(_connection.ConnectionType));
            }
            parameter.LastWriteStatus = written ? ECMServicesErrorCodes.NoError : ECMServicesErrorCodes.ErrorFromECU;
            if (written)
            {
                parameter.SetValue(rawValue, _parameterFactory, false);
            }
            return parameter;
        }

        /// <summary>Writes each parameter of the group; the group holds the parameters written.</summary>
        private IGroup _WriteGroup(int sourceAddress, IParameterValueGroup groupForWrite, bool valuesAreRaw, bool saveChanges)
        {
            Group group = new Group();
            foreach (KeyValuePair<int, object> parameterValue in groupForWrite)
            {
                group.Add(_WriteParameter(sourceAddress, parameterValue.Key, parameterValue.Value, valuesAreRaw));
            }
            group.LastStatus = group.All(parameter => parameter.LastWriteStatus == ECMServicesErrorCodes.NoError) ? ECMServicesErrorCodes.NoError : ECMServicesErrorCodes.ErrorFromECU;
            return group;
        }

        public bool IsWritable(int sourceAddress, int parameterId)
        {
            return _dependencyEvaluator.IsWritable(sourceAddress, parameterId);
        }

        /// <summary>
        /// Runs the ECU's operation (named by its id) with the input arguments; the output
        /// parameters hold the values it returns. Returns 0, or ErrorFromECU when it failed.
        /// </summary>
        public int ExecuteOperation(int sourceAddress, int operationId, IParameterValueGroup inputArgs, out IGroup outParams)
        {
            IDictionary<object, object> arguments = inputArgs == null ? new Dictionary<object, object>() : inputArgs.ToDictionary(arg => (object)arg.Key, arg => arg.Value);
            IParameterValues values;
            lock (_connection)
            {
                values = _writer.ExecuteOperation(operationId.ToString(CultureInfo.InvariantCulture), arguments, sourceAddress, Protocols.GetProtocol(_connection.ConnectionType));
            }
            Group group = new Group();
            foreach (IParameterValue value in values ?? Enumerable.Empty<IParameterValue>())
            {
                group.Add(_parameterFactory.CreateLogicalParameter(sourceAddress, System.Convert.ToInt32(value.ParameterAs<object>(), CultureInfo.InvariantCulture), value.ValueAs<object>(), false));
            }
            outParams = group;
            return values == null ? (int)ECMServicesErrorCodes.ErrorFromECU : 0;
        }

        public void WriteArray<T>(int sourceAddress, int arrayId, T arrayValueList, bool valueIsRaw)
        {
            WriteArray(sourceAddress, arrayId, (object)arrayValueList, valueIsRaw);
        }

        /// <summary>Writes each element of the list at its index of the array.</summary>
        public void WriteArray(int sourceAddress, int arrayId, object arrayValueList, bool valueIsRaw)
        {
            int index = 0;
            foreach (object value in (IEnumerable)arrayValueList)
            {
                lock (_connection)
                {
                    _writer.SetArrayValueByIndex(arrayId, value, index++, sourceAddress, Protocols.GetProtocol(_connection.ConnectionType));
                }
            }
        }

        /// <summary>The connector's writer outlives the session, so nothing is released.</summary>
        public void SessionClosed()
        {
        }
    }
}
