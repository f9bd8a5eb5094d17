using System;
using System.Collections.Generic;
using System.Timers;
using Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45;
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
        protected Torlalor.INSITE.Kernel.ECMServicesAPI.ConnectionStatus _connectionStatus = Torlalor.INSITE.Kernel.ECMServicesAPI.ConnectionStatus.Closed;
        /// <summary>
        /// Starts at zero until a derived class assigns an ECU.
        /// </summary>
        protected int _currentECUId = 0;
        protected bool _closed;
        ///<summary>Determines whether the parameter is read blocked</summary>
        public abstract bool IsReadBlocked(int parameterId);
        protected abstract void InitializeHelperComponents(IReader reader, IWriter writer, IDependencyEvaluator depDefProvider);
        /// <summary>
        /// The service stops following the connection before the reader and writer are told the
        /// session ended; both must implement ISubject or the cast yields null and the call throws.
        /// </summary>
        public void Close()
        {
            _connection.ConnectionStatusChanged -= connection_ConnectionStatus;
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
            _connection.ConnectionStatusChanged += connection_ConnectionStatus;
            _connectionStatus = connection.IsConnected ? ConnectionStatus.Open : ConnectionStatus.Closed;
            // The parameters of the connection come from its factory; the evaluator over the
            // provider is made by the derived class in InitializeHelperComponents.
            _parameterFactory = ParameterFactory.GetParameterFactory(connection.ConnectionId);
            _dependencyEvaluator = depDefProvider as DependencyEvaluator;

            // Built before InitializeHelperComponents so derived helpers can be handed a ready
            // manager.
            _desiredValueManager = new DesiredValueManager(depDefProvider);
            // The id is drawn and registered under the lock before the virtual initializer runs.
            _Id = _GetNextId();
            lock(_lock)
            {
               _Ids.Add(_Id);
            }

            // A virtual call from the base constructor: derived-class field initializers have run,
            // but the derived constructor body has not yet.
            InitializeHelperComponents(reader, writer, depDefProvider);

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
            return _writer.IsWritable(CurrentSourceAddress, parameterId);
        }

        public void SetDesiredValue<T>(int parameterId, T desiredValue, bool valueIsRaw = false)
        {
            _desiredValueManager.SetDesiredValue(CurrentSourceAddress, parameterId, desiredValue);
        }

        public T GetDesiredValue<T>(int parameterId, bool rawValue = false)
        {
            return _desiredValueManager.GetDesiredValue<T>(CurrentSourceAddress, parameterId);
        }

        public void ClearDesiredValue(int parameterId)
        {
            _desiredValueManager.ClearDesiredValue(CurrentSourceAddress, parameterId);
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
            return _writer.ExecuteOperation(CurrentSourceAddress, operationId, inputArgs, out outParams);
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
            return _reader.CheckDependencies(CurrentSourceAddress, parameterId, _dependencyEvaluator);
        }

        /// <summary>
        /// Checks if tis id is supported by master slave dependency.
        /// </summary>
        public bool IsTISSupported(int tisID)
        {
#if PREGTIS45_LEFT_OUT // dependency definitions with a TIS id (DepDefCollection, TISId) exist in no part
            // Linear scan over all dependency definitions; true on the first definition carrying
            // this TIS id.
            foreach (IDependencyDefinition dependDef in _dependencyEvaluator.DepDefCollection.Values)
            {
                if (dependDef.TISId == tisID)
                    return true;
            }
#endif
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
                if (_connectionStatus != ConnectionStatus.Open)
                {
                    errorCodeRes = (int)ECMServicesErrorCodes.ConnectionNotActive;
                    return errorCodeRes;
                }
                ECMServicesException iclEx = ex.InnerException as ECMServicesException;
                // The inner exception type decides the result: a non-ICL inner exception means a
                // read error.
                if (iclEx != null)
                    if (iclEx.ErrorCode == ECMServicesErrorCodes.InvalidToken)
                    {
                        //Not Supported
                        return (int)ECMServicesErrorCodes.InvalidToken;
                    }
                    else
                    {
                        // Every other ICL error code is reported as a disconnect.
                        errorCodeRes = (int)ECMServicesErrorCodes.ConnectionNotActive;
                        return errorCodeRes;
                    }
                else
                    return (int)ECMServicesErrorCodes.ErrorFromECU;
            }
            return (int)ECMServicesErrorCodes.NoError; ;
        }

        public T GetRawValueForEnum<T>(int parameterId, string displayValue)
        {
            DataDefinitions.Parameter parameter = _parameterFactory.GetParameter(CurrentSourceAddress, parameterId);
            return (T)ValueConverter.GetRawValue<T>(parameter.Definition, displayValue, parameter.ConnectionId, parameter.SourceAddress);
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
            return _desiredValueManager.HasDesiredValue(CurrentSourceAddress, parameterId);
        }

        public ITable Read2DParameter(int parameterId, bool forceRead = true)
        {
            return _reader.Read2DParameter(CurrentSourceAddress, parameterId, forceRead);
        }
    }
}
