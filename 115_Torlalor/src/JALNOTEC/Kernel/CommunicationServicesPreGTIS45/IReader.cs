using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

namespace Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45
{
    /// <summary>
    /// Reads parameters and arrays of the ECUs of one connection through the request queue. A
    /// value that could not be read carries the error in its ReadStatus.
    /// </summary>
    public interface IReader
    {
        int ConnectionId { get; }

        IParameterValue GetParameterValue(object parameter, int sourceAddress, Protocol protocol);

        IParameterValues GetParameterValues(IList<object> parameters, int sourceAddress, Protocol protocol);

        IParameterValue GetArrayValue(int arrayId, int sourceAddress, Protocol protocol);

        /// <summary>
        /// Queues the read and returns its request id; the callback gets the value.
        /// </summary>
        int GetParameterValueAsync(object parameter, int sourceAddress, Protocol protocol, RequestCompleteDelegate callback);
    }
}
