using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    /// <summary>
    /// This class contains the implementation for the abstracted method
    /// which must be implemented for each communication protocol.
    /// </summary>
    internal abstract class CommunicationImplementor
    {
        //Connects to the specified ECM and returns the ECM system properties.
        public abstract ISystemProperties Connect(int connectionId, IConnectionConfiguration configuration);

        /// <summary>
        /// Readies the given connection for traffic with the module at sourceAddress before any
        /// read, write or operation is sent to it.
        /// </summary>
        public abstract void PrepareConnection(int connectionId, int sourceAddress);

        //Disconnects from the specified ECM.
        public abstract void Disconnect(int connectionId);

        /// <summary>
        /// Checks that the module at sourceAddress answers on the given protocol, without reading
        /// or writing any parameter.
        /// </summary>
        public abstract void PingECU(int connectionId, int sourceAddress, Protocol protocol);

        //Gets the specified parameter value
        public abstract IParameterValue GetParameterValue(int connectionId, int sourceAddress, Protocol protocol, object parameter);

        //Gets the specified DM30 Data value
        public abstract List<string> GetDM30MessageValue(int connectionId, int sourceAddress, Protocol protocol, object parameter, List<KeyValuePair<int, int>> snpData);

        //Sets the specified parameter value
        public abstract void SetParameterValue(int connectionId, int sourceAddress, Protocol protocol, object parameter, object value);

        //Gets the specified parameter values
        public abstract IParameterValues GetParameterValues(int connectionId, int sourceAddress, Protocol protocol, IEnumerable<object> parameters, out IEnumerable<object> unreadParameters);

        //Sets the specified parameter values
        public abstract void SetParameterValues(int connectionId, int sourceAddress, Protocol protocol, IDictionary<object, object> paramValues, out IEnumerable<object> unwrittenParameters);

        //Runs the specified operation.
        public abstract int ExecuteOperation(int connectionId, int sourceAddress, Protocol protocol, string operationName, IDictionary<object, object> inArgs, out IParameterValues outArgs);

        //Gets array data for specified array
        public abstract IParameterValue GetArrayValue(int connectionId, int sourceAddress, Protocol protocol, int arrayId);

        //Sets the specific parameter of a parameter (e.g., gets <100>1.0)
        public abstract void SetFieldParameterValue(int connectionId, int sourceAddress, Protocol protocol, object parameter, object fieldParameter, object value);

        //Removes 1 or more modules from the saved list of physical addresses that have been discovered since instantiation of the communication library
        public abstract void RemoveModules(IList<int> sourceAddress, int connectionId);

        //Sets the specified element value in the specified array
        public abstract void SetArrayValueByIndex(int connectionId, int sourceAddress, Protocol protocol, object parameter, object value, int index);

        /// <summary>
        /// This overload returns nothing, unlike the other Connect, and receives the ISystem to
        /// work with.
        /// </summary>
        public abstract void Connect(int connectionId, IConnectionConfiguration configuration, ISystem system);

        /// <summary>
        /// Opens a J1939 broadcast connection on the given connection id, separate from the request
        /// and response connection opened by Connect.
        /// </summary>
        public abstract void OpenJ1939BroadcastConnection(int connectionId, IConnectionConfiguration connectionConfig);

        /// <summary>
        /// Values for the listed parameters are passed to paramValueReceivedCallback as they are
        /// received, until StopBroadcastMonitoring is called for the same conID.
        /// </summary>
        public abstract void StartBroadcastMonitoring(int conID, List<string> parametersForMonitoring, ParameterValueReceived paramValueReceivedCallback);

        /// <summary>
        /// Ends monitoring started by StartBroadcastMonitoring for this conID.
        /// </summary>
        public abstract void StopBroadcastMonitoring(int conID);
        /// <summary>
        /// Reads a single data plate item, named by its integer id instead of a parameter object.
        /// </summary>
        public abstract IParameterValue GetDataPlateParameterValue(int connectionId, int sourceAddress, Protocol protocol, int dataPlateItem);
        /// <summary>
        /// Returns a table read as a two-dimensional array sized by the element counts, for example
        /// 4 by 3 gives 12 values for zParameter in tableName.
        /// </summary>
        public abstract IParameterValue[,] Get2DParameterValue(int connectionId, int sourceAddress, Protocol protocol, object zParameter, string tableName, short xElementCount, short yElementCount);

        /// <summary>
        /// Takes a single pairing of two strings for a parameter.
        /// </summary>
        public abstract void SetCBFForParameter(KeyValuePair<string, string> cbfToParam);

        /// <summary>
        /// The id of an array's element: array NNNN is the module's name table NNNN, element i
        /// the parameter at offset i + 1.
        /// </summary>
        protected static uint ElementId(object arrayId, int index)
        {
            return ((uint)Convert.ToInt32(arrayId, CultureInfo.InvariantCulture) << 16) | (uint)(index + 1);
        }

        /// <summary>
        /// The array as one value whose children are its elements, read up to the first the module
        /// does not have; an array it does not have reads with the error of its first element.
        /// </summary>
        protected IParameterValue ReadArray(int connectionId, int sourceAddress, Protocol protocol, int arrayId)
        {
            var elements = new List<IParameterValue>();
            IParameterValue element;
            while ((element = GetParameterValue(connectionId, sourceAddress, protocol, ElementId(arrayId, elements.Count))).ReadStatus == ECMServicesErrorCodes.NoError)
            {
                elements.Add(element);
            }
            return new ParameterValue(arrayId, null, ParameterValueType.Array, elements.Count > 0 ? ECMServicesErrorCodes.NoError : element.ReadStatus, children: elements);
        }

        /// <summary>
        /// The table of zParameter (an array, row by row) as an xElementCount by yElementCount
        /// array: cell (x, y) is element y * xElementCount + x; a cell the module does not have
        /// reads with its error.
        /// </summary>
        protected IParameterValue[,] ReadTable(int connectionId, int sourceAddress, Protocol protocol, object zParameter, short xElementCount, short yElementCount)
        {
            var values = new IParameterValue[xElementCount, yElementCount];
            for (int index = 0; index < xElementCount * yElementCount; index++)
            {
                values[index % xElementCount, index / xElementCount] = GetParameterValue(connectionId, sourceAddress, protocol, ElementId(zParameter, index));
            }
            return values;
        }

        /// <summary>
        /// DM30 messages: the message of a parameter is its value, that of an SPN the value of the
        /// parameter of that id at the source address paired with it. A message the module does
        /// not have throws its error.
        /// </summary>
        protected List<string> ReadDM30Messages(int connectionId, int sourceAddress, Protocol protocol, object parameter, List<KeyValuePair<int, int>> spnData)
        {
            var reads = (null != parameter) ? new List<KeyValuePair<object, int>> { new KeyValuePair<object, int>(parameter, sourceAddress) }
                : spnData.Select(spn => new KeyValuePair<object, int>(spn.Key, spn.Value)).ToList();
            var messages = new List<string>();
            foreach (KeyValuePair<object, int> read in reads)
            {
                IParameterValue message = GetParameterValue(connectionId, read.Value, protocol, read.Key);
                if (message.ReadStatus != ECMServicesErrorCodes.NoError)
                    throw new ECMServicesException(message.ReadStatus, string.Format(ResourceStrings.NoDM30Message, read.Key, read.Value));
                messages.Add(message.ValueAs<string>());
            }
            return messages;
        }
    }
}
