/*
 * Declares reads of parameter values for one connection, exposed through ConnectionId, with each
 * read aimed at a source address and protocol. Single, multiple, array, data plate,
 * two-dimensional and DM30 reads return their results directly. The two async variants take a
 * repeat period and a callback and return an int. Pending async requests can be cancelled by id or
 * all at once.
 */
using System;
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    public interface IReader
    {
        int ConnectionId { get; }
        IParameterValue GetParameterValue(object parameter, int sourceAddress, Torlalor.INSITE.Kernel.ECMServicesCommonTypes.Protocol protocol);

        List<string> GetDM30MessageValue(object parameter, int sourceAddress, Torlalor.INSITE.Kernel.ECMServicesCommonTypes.Protocol protocol, List<KeyValuePair<int, int>> spnData);
        IParameterValue GetArrayValue(int arrayId, int sourceAddress, Torlalor.INSITE.Kernel.ECMServicesCommonTypes.Protocol protocol);
        int GetParameterValueAsync(object parameter, int sourceAddress, Protocol protocol, int repeatPeriod, RequestCompleteDelegate callback);
        /// <summary>
        /// Besides the returned values, reports a separate sequence through the out argument, named
        /// for parameters left unread.
        /// </summary>
        IParameterValues GetParameterValues(IList<object> parameters, int sourceAddress, Protocol protocol, out IEnumerable<object> unreadParameters);

        int GetParameterValuesAsync(IList<object> parameters, int sourceAddress, Protocol protocol, int repeatPeriod, RequestCompleteDelegate callback);
        event EventHandler GroupReadWriteExecuteOperationStart;
        event EventHandler GroupReadWriteExecuteOperationComplete;
        void CancelAsyncRequest(int requestId);
        void CancelAllAsyncRequests();

        /// <summary>
        /// Get Data Plate Parameter Value
        /// </summary>
        IParameterValue GetDataPlateParameterValue(object parameter, int sourceAddress, Protocol protocol);

        IParameterValue GetPCLErrorCode(Exception ex, object parameter);

        IParameterValue[,] Get2DParameterValue(object parameter, string tableName, short xElementCount, short yElementCount, int sourceAddress, Protocol protocol);

        void SetParameterToCBFMapping(KeyValuePair<string, string> paramtoCBF);
    }
}
