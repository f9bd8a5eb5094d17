using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

namespace Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45
{
    /// <summary>
    /// Writes parameters and array elements of the ECUs of one connection and runs their
    /// operations through the request queue; each write tells whether the ECU took it.
    /// </summary>
    public interface IWriter
    {
        int ConnectionId { get; }

        bool SetParameterValue(object parameter, object value, int sourceAddress, Protocol protocol);

        bool SetParametersValues(IDictionary<object, object> paramValues, int sourceAddress, Protocol protocol);

        bool SetArrayValueByIndex(int arrayId, object value, int index, int sourceAddress, Protocol protocol);

        /// <summary>
        /// Runs the ECU's operation; returns its output values, or null when it failed.
        /// </summary>
        IParameterValues ExecuteOperation(string operationName, IDictionary<object, object> inputArgs, int sourceAddress, Protocol protocol);
    }
}
