using System;
using System.Collections.Generic;
using System.Timers;
using Torlalor.INSITE.Kernel.CommunicationServicesPreGTIS45;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.Kernel.ICLServices;
using Torlalor.INSITE.Kernel.INSITEImageReaderPreGTIS45;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45
{
    /// <summary>
    /// Base class for ECU and system data services.
    /// </summary>
    internal abstract partial class DataService
    {
        /// <summary>Next identifier handed out to a data service.</summary>
        private static int _nextId = 1;
        /// <summary>Connection associated with this data service.</summary>
        protected IConnection _connection;
        /// <summary>
        /// Assigned once in the constructor from the shared static counter, so ids are unique
        /// across ECU and system services.
        /// </summary>
        protected int _Id;
        /// <summary>Current ECU source ID value configured to which target instance is connected.</summary>
        public abstract int ECUId
        { get; set; }
        /// <summary>Current ECU source address value.</summary>
        protected int _currentECUSourceAddress = 0;
        /// <summary>Collection of all parameter definitions.</summary>
        protected ParameterFactory _parameterFactory;
        /// <summary>
        /// Both fields are set by the derived class in InitializeHelperComponents, not by this base
        /// constructor.
        /// </summary>
        protected DataReader _reader;
        protected DataWriter _writer;


        /// <summary>Helper Object to evaluate parameter depdencencies</summary>
        protected DependencyEvaluator _dependencyEvaluator;
        protected DesiredValueManager _desiredValueManager;
        /// <summary>Information about communication link status.</summary>
        protected Torlalor.INSITE.Kernel.ECMServicesAPI.ConnectionStatus _connectionStatus = Torlalor.INSITE.Kernel.ECMServicesAPI.ConnectionStatus.Disconnected;
        /// <summary>
        /// Starts at zero until a derived class assigns an ECU.
        /// </summary>
        protected int _currentECUId = 0;
        protected bool _closed;
        ///<summary>Determines whether the parameter is read blocked</summary>
        public abstract bool IsReadBlocked(int parameterId);
        protected abstract void InitializeHelperComponents(IReader reader, IWriter writer, IDependencyEvaluator depDefProvider);
        /// <summary>
        /// The connection is shut down before the reader and writer are told the session ended;
        /// both must implement ISubject or the cast yields null and the call throws.
        /// </summary>
        public void Close()
        {
            _connection.Shutdown();
            (_reader as ISubject).SessionClosed();
            (_writer as ISubject).SessionClosed();
            _closed = true;
        }
        public int Id { get { return _Id; } }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connection">Physical connection being utilized.</param>
        /// <param name="reader">reader instance to be injected</param>
        /// <param name="writer">writing instance to be injected</param>
        /// <param name="depDefProvider">Evaluator of parameter dependencies.</param>
        protected DataService(IConnection connection, IReader reader, IWriter writer, IDependencyEvaluator depDefProvider)
        {
            _connection = connection;
            // The handler keeps _connectionStatus current, which GetPCLErrorCode relies on to
            // report a disconnect.
            _connection.ConnectionStatus += new ConnectionStatusHandler(connection_ConnectionStatus);
            // The evaluator must be the concrete DependencyEvaluator; any other
            // IDependencyEvaluator makes this cast null and throws here.
            _parameterFactory = (depDefProvider as DependencyEvaluator).Factory;
            _dependencyEvaluator = depDefProvider as DependencyEvaluator;

            // Built before InitializeHelperComponents so derived helpers can be handed a ready
            // manager.
            _desiredValueManager = new DesiredValueManager(_parameterFactory, _connection.ParameterDefs);
            // The id is drawn and registered under the lock before the virtual initializer runs.
            _Id = _GetNextId();
            lock(_lock)
            {
               _Ids.Add(_Id);
            }

            // A virtual call from the base constructor: derived-class field initializers have run,
            // but the derived constructor body has not yet.
            InitializeHelperComponents(reader, writer, _dependencyEvaluator);

            // The subscription needs _reader, so it must come after InitializeHelperComponents;
            // the null check lets progress be dropped when nobody listens.
            _reader.GroupReadProgressStatus += new Action<int>((progressPct) => { if(GroupReadProgressStatus != null) GroupReadProgressStatus(progressPct); });

        }

        #region DataService Members
        /// <summary>
        /// Returns whether or not the parameter id can be write.
        /// </summary>
        /// <param name="parameterId">Numeric identifier of the parameter.</param>
        /// <returns>Boolean value indicating whether or not the parameter is write blocked.</returns>
        public bool IsWriteBlocked(int parameterId)
        {
            return _IsWriteBlocked(parameterId);
        }

        /// <summary>
        /// Returns whether or not the parameter id can be written.
        /// </summary>
        /// <param name="parameterId">Numeric identifier of the parameter.</param>
        /// <returns>Boolean value indicating whether or not the parameter is writable.</returns>
        public bool IsWritable(int parameterId)
        {
            return _writer.IsWritable(parameterId);
        }

        public void SetDesiredValue<T>(int parameterId, T desiredValue, bool valueIsRaw = false)
        {
            _desiredValueManager.SetDesiredValue(parameterId, desiredValue, valueIsRaw);
        }

        public T GetDesiredValue<T>(int parameterId, bool rawValue = false)
        {
            return _desiredValueManager.GetDesiredValue<T>(parameterId, rawValue);
        }

        public void ClearDesiredValue(int parameterId)
        {
            _desiredValueManager.ClearDesiredValue(parameterId);
        }

        public event Action<int> GroupReadProgressStatus;

        public IArray ReadArray(int arrayId, bool forceRead = true)
        {
            return _reader.ReadArray(CurrentSourceAddress, arrayId, forceRead);
        }

        public IList<IArray> ReadArrays(IList<Int32> arrayIds, bool forceRead = true)
        {

            IList<IArray> aList = _reader.ReadArrays(CurrentSourceAddress, arrayIds, forceRead);

            return aList;
        }

        public IGroup ReadGroup(Torlalor.INSITE.Kernel.ECMServicesAPI.IParameterGroup groupForRead, bool forceRead = true, bool checkDependency = true)
        {
            return _reader.ReadGroup(CurrentSourceAddress, groupForRead, forceRead, checkDependency);
        }

        public void CancelGroupRead()
        {
            _reader.CancelGroupRead();
        }

        public IParameter ReadParameter(int parameterId, bool forceRead = true)
        {
            return _reader.ReadParameter(CurrentSourceAddress, parameterId, forceRead);
		}

        public int ExecuteOperation(int operationId, IParameterValueGroup inputArgs, out IGroup outParams)
        {
            return _writer.ExecuteOperation(operationId, inputArgs, out outParams);
        }

        public IGroup WriteGroup(Torlalor.INSITE.Kernel.ECMServicesAPI.IParameterValueGroup groupForWrite, Boolean valuesAreRaw, bool saveChanges)
        {
            // saveChanges is not passed on to the writer.
            return _writer.WriteGroup(CurrentSourceAddress, groupForWrite, valuesAreRaw);
        }


        public void WriteParameter<T>(int parameterId, T paramValue, bool valueIsRaw, bool saveChanges, bool conversionNeeded = true, bool checkDependency = true)
        {
            // saveChanges, conversionNeeded and checkDependency are not passed on; only the
            // address, id, value and raw flag reach the writer.
            _writer.WriteParameter(CurrentSourceAddress, parameterId, paramValue, valueIsRaw);
        }
        public void WriteParameter(int parameterId, object paramValue, bool valueIsRaw, bool saveChanges)
        {
            _writer.WriteParameter(CurrentSourceAddress, parameterId, paramValue, valueIsRaw);
        }
        /// <summary>
        /// Check parameter dependency (master slave) relationship. If master value doesn't match slave's value, then the parameter
        /// write is not permitted to the database and a message is thrown to the user.
        /// </summary>
        public IList<IDependencyDefinition> CheckDependencies(int parameterId)
        {
            // The check is made on this service's Id; the parameterId argument is not used.
            return _reader.CheckDependencies(Id, _dependencyEvaluator);
        }

        /// <summary>
        /// Checks if tis id is supported by master slave dependency.
        /// </summary>
        public bool IsTISSupported(int tisID)
        {
            // Linear scan over all dependency definitions; true on the first definition carrying
            // this TIS id.
            foreach (IDependencyDefinition dependDef in _dependencyEvaluator.DepDefCollection.Values)
            {
                if (dependDef.TISId == tisID)
                    return true;
            }
            return false;
        }
        public bool IsTISEnabled(int tisId, int connectionId, int ecuId)
        {
            return _reader.IsTISEnabled(tisId, connectionId, ecuId);
        }

        public int GetPCLErrorCode(Exception ex, object Parameter)
        {
            int errorCodeRes;
            // Only an exception with an inner exception is mapped; null or a bare exception gives
            // NoErrors.
            if (ex != null && ex.InnerException != null)
            {
                // A dropped link takes precedence over whatever the inner exception says.
                if (_connectionStatus != ConnectionStatus.Connected)
                {
                    int k = (int)DataServicesErrorCodes.ECMDisconnected;
                    // Moves the disconnect code from the DataServices numbering into the
                    // ECMServices numbering by keeping its offset from Connection1 in each.
                    errorCodeRes = (int)(ECMServicesErrorCodes.Connection1 + Convert.ToInt32(k) - (int)DataServicesErrorCodes.Connection1);
                    return errorCodeRes;
                }
                ICLServicesException iclEx = ex.InnerException as ICLServicesException;
                SIDPIDParameter sidpidParam = Parameter as SIDPIDParameter;
                // The inner exception type decides the result: a non-ICL inner exception means a
                // read error.
                if (iclEx != null)
                    if ((int)iclEx.ErrorCode == 10005)
                    {
                        //Not Supported
                        //SID = 0, PID = 0 then not supported
                        if (sidpidParam == null || sidpidParam.SID == 0)
                            return (int)ECMServicesErrorCodes.ParameterNotSupported;
                        else if (sidpidParam.SID > 0)
                            return (int)ECMServicesErrorCodes.SIDPIDNotSupported;
                        else
                            return (int)ECMServicesErrorCodes.ParameterNotSupported;
                    }
                    else
                    {
                        // Every other ICL error code is reported as a disconnect, using the same
                        // offset mapping as above.
                        int k = (int)DataServicesErrorCodes.ECMDisconnected;
                        errorCodeRes = (int)(ECMServicesErrorCodes.Connection1 + Convert.ToInt32(k) - (int)DataServicesErrorCodes.Connection1);
                        return errorCodeRes;
                    }
                else
                    return (int)ECMServicesErrorCodes.ErrorReadingDataFromECM;
            }
            return (int)ECMServicesErrorCodes.NoErrors; ;
        }

        public T GetRawValueForEnum<T>(int parameterId, string displayValue)
        {
            return _parameterFactory.GetRawValueEnum<T>(parameterId, displayValue);
        }

        #endregion
        private void connection_ConnectionStatus(object sender, ConnectionStatusEventArgs e)
        {
            _connectionStatus = e.Status;

        }

        protected bool CheckValidity()
        {
            // Warning: For backward compatibility, we assume GTIS has verified protocol and communication
            //  link capability (ie: other DataSvc type is not high speed, etc). We shouldn't really
            //  need to do it here because we have no ECM knowledge.
            return true;
        }

        public void WriteArray<T>(int arrayId, T arrayValueList, bool valueIsRaw, bool saveChanges)
        {
            _writer.WriteArray(CurrentSourceAddress, arrayId, arrayValueList, valueIsRaw);
        }

        public void WriteArray(int arrayId, object arrayValueList, bool valueIsRaw, bool saveChanges)
        {
            _writer.WriteArray(CurrentSourceAddress, arrayId, arrayValueList, valueIsRaw);
        }

        public bool HasDesiredValue(int parameterId)
        {
            return _desiredValueManager.HasDesiredValue(parameterId);
        }

        public ITable Read2DParameter(int parameterId, bool forceRead = true)
        {
            // The service id is passed where the other read methods pass the current source
            // address.
            return _reader.Read2DParameter(this._Id, parameterId, forceRead);
        }
    }
}
