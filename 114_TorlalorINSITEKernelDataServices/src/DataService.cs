/*
 * Wraps one connection to an ECU and routes every parameter, array, group, table and operation
 * request to the reader, writer, operator, dependency evaluator or desired-value manager. Each
 * request passes the current ECU's source address along with it. Most public calls first run
 * CheckValidity, so requests made after the connection is lost or after Close fail with an
 * exception instead of reaching the helpers. Writes can be saved and then reported to callbacks
 * that are registered per source address. Operations can be handed to a registered custom executor
 * instead of the operator. Derived classes must create the helper objects in
 * InitializeHelperComponents, which runs inside the base constructor.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Torlalor.INSITE.CCL.UnitOfMeasure;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.EvaluatorServices;
using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.DataServices
{
    internal abstract class DataService
    {
        #region properties

        public int ConnectionId
        {
            get
            {
                return _connection.ConnectionId;
            }
        }

        public abstract int ECUId { get; set; }

        public event Action<int> GroupReadProgressStatus;

        public int Id
        {
            get
            {
                return _Id;
            }
        }

        /// <summary>
        /// Unlike most members, this does not call CheckValidity, so it gives an answer even when
        /// the connection is lost or the service is closed.
        /// </summary>
        public bool IsWriteBlocked(int parameterId)
        {
            return _dependencyEvaluator.IsWriteBlocked(_currentECUSourceAddress, parameterId);
        }
        public bool IsWritable(int parameterId)
        {
            return true;
        }

        #endregion

        #region public methods
        /// <summary>
        /// The value is only stored in the desired-value manager; nothing is sent to the ECU here.
        /// </summary>
        public void SetDesiredValue<T>(int parameterId, T desiredValue, bool valueIsRaw = false)
        {
            if (CheckValidity())
            {
                _desiredValueManager.SetDesiredValue<T>(parameterId, desiredValue, valueIsRaw);
            }
        }

        /// <summary>
        /// This does not call CheckValidity, so it works whatever the connection status.
        /// </summary>
        public T GetRawValueForEnum<T>(int parameterId, string displayValue)
        {
            return _desiredValueManager.GetRawValueForEnum<T>(parameterId, displayValue);
        }

        /// <summary>
        /// CheckValidity either returns true or throws, so a closed service or lost connection
        /// comes back as an exception, never as default(T).
        /// </summary>
        public T GetDesiredValue<T>(int parameterId, bool rawValue = false)
        {
            T t = default(T);

            if (CheckValidity())
            {
                t = _desiredValueManager.GetDesiredValue<T>(parameterId, rawValue);
            }

            return t;
        }

        public void ClearDesiredValue(int parameterId)
        {
            if (CheckValidity())
            {
                _desiredValueManager.ClearDesiredValue(parameterId);
            }
        }

        /// <summary>
        /// forceRead picks the reader's ReadArray call when true and its GetArray call when false;
        /// both are keyed by the current ECU source address.
        /// </summary>
        public IArray ReadArray(int arrayId, bool forceRead = true)
        {
            IArray array = null;

            if (CheckValidity())
            {
                if (forceRead)
                {
                    array = _reader.ReadArray(_currentECUSourceAddress, arrayId);
                }
                else
                {
                    array = _reader.GetArray(_currentECUSourceAddress, arrayId);
                }
            }

            return array;
        }

        public IList<IArray> ReadArrays(IList<int> arrayIds, bool forceRead = true)
        {
            IList<IArray> arrays = null;

            if (CheckValidity())
            {
                if (forceRead)
                {
                    arrays = _reader.ReadArrays(_currentECUSourceAddress, arrayIds);
                }
                else
                {
                    arrays = _reader.GetArrays(_currentECUSourceAddress, arrayIds);
                }
            }

            return arrays;
        }

        /// <summary>
        /// checkDependency is passed unchanged to both the read and the get path.
        /// </summary>
        public IGroup ReadGroup(IParameterGroup groupForRead, bool forceRead = true, bool checkDependency = true)
        {
            IGroup group = null;

            if (CheckValidity())
            {
                if (forceRead)
                {
                    Action<int> reportProgress = null;
                    // The reader is given null when there are no subscribers. The lambda reads the
                    // event again on each report, so handlers that unsubscribe in the meantime
                    // are no longer called.
                    if (GroupReadProgressStatus != null)
                    {
                        reportProgress = p => GroupReadProgressStatus?.Invoke(p);
                    }
                    group = _reader.ReadGroup(_currentECUSourceAddress, groupForRead, reportProgress, checkDependency);
                }
                else
                {
                    group = _reader.GetGroup(_currentECUSourceAddress, groupForRead, checkDependency);
                }
            }

            return group;
        }

        public void CancelGroupRead()
        {
            if (CheckValidity())
            {
                _reader.CancelGroupRead();
            }
        }

        public IParameter ReadParameter(int parameterId, bool forceRead = true)
        {
            IParameter parameter = null;

            if (CheckValidity())
            {
                if (forceRead)
                {
                    parameter = _reader.ReadParameter(_currentECUSourceAddress, parameterId);
                }
                else
                {
                    parameter = _reader.GetParameter(_currentECUSourceAddress, parameterId);
                }
            }

            return parameter;
        }

        public ITable Read2DParameter(int parameterId, bool forceRead = true)
        {
            ITable tableParameter = null;

            if (CheckValidity())
            {
                if (forceRead)
                {
                    tableParameter = _reader.Read2DParameter(_currentECUSourceAddress, parameterId);
                }
                else
                {
                    tableParameter = _reader.Get2DParameter(_currentECUSourceAddress, parameterId);
                }
            }

            return tableParameter;
        }

        /// <summary>
        /// A custom executor is used only if the is-custom callback is registered for the current
        /// source address and returns true for this id. Otherwise the operator runs the operation.
        /// If neither path assigns them, the result stays PCLUNK and outParams stays null.
        /// </summary>
        public virtual int ExecuteOperation(int operationId, IParameterValueGroup inputArgs, out IGroup outParams)
        {
            int result = ProtocolLayerErrorCodes.PCLUNK;
            outParams = null;

            if (CheckValidity())
            {
                if (FireIsCustomExecuteOperation(operationId) == false)
                {
                    result = _operator.ExecuteOperation(_currentECUSourceAddress, operationId, inputArgs, out outParams);
                }
                else
                {
                    result = FireExecuteOperation(operationId, inputArgs, out outParams);
                }
            }

            return result;
        }

        /// <summary>
        /// Steps run in this order: write, optional save, then notify. Listeners therefore hear of
        /// a value only after it has been written, and saved if requested.
        /// </summary>
        public IGroup WriteGroup(IParameterValueGroup groupForWrite, bool valuesAreRaw, bool saveChanges)
        {
            IGroup outputGroup = null;

            if (CheckValidity())
            {
                outputGroup = _writer.WriteGroup(_currentECUSourceAddress, groupForWrite, valuesAreRaw);
                SaveChanges(saveChanges, groupForWrite.Id);

                // Each parameter id is notified once. Input values go in first, then any entry in
                // the writer's output group replaces the input for the same id and adds ids that
                // were not in the input. Example: input {5:10, 7:20} with output entries 7 (raw
                // 21) and 9 (raw 3) notifies 5→10, 7→21 and 9→3.
                var _paramValueMap = new Dictionary<int, Tuple<object, bool>>(groupForWrite.Count);

                foreach (var kv in groupForWrite)
                {
                    _paramValueMap[kv.Key] = new Tuple<object, bool>(kv.Value, valuesAreRaw);
                }

                foreach (var _value in outputGroup)
                {
                    _paramValueMap[_value.Id] = new Tuple<object, bool>(_value.RawValue, valuesAreRaw);
                }

                foreach (var kv in _paramValueMap)
                {
                    FireParameterWritten(kv.Key, kv.Value.Item1, kv.Value.Item2);
                }
            }

            return outputGroup;
        }

        /// <summary>
        /// Both write overloads save and notify in the same order as WriteGroup. The value passed
        /// to listeners is the caller's value, not something read back from the ECU.
        /// </summary>
        public void WriteParameter<T>(int parameterId, T paramValue, bool valueIsRaw, bool saveChanges, bool conversionNeeded = true, bool checkDependency = true)
        {
            if (CheckValidity())
            {
                _writer.WriteParameter(_currentECUSourceAddress, parameterId, paramValue, valueIsRaw, conversionNeeded, checkDependency);
                SaveChanges(saveChanges, parameterId);
                FireParameterWritten(parameterId, paramValue, valueIsRaw);
            }
        }

        public void WriteParameter(int parameterId, object paramValue, bool valueIsRaw, bool saveChanges)
        {
            if (CheckValidity())
            {
                _writer.WriteParameter(_currentECUSourceAddress, parameterId, paramValue, valueIsRaw);
                SaveChanges(saveChanges, parameterId);
                FireParameterWritten(parameterId, paramValue, valueIsRaw);
            }
        }

        /// <summary>
        /// Returns null only if the writer leaves the out list unassigned. Validity failures throw
        /// instead.
        /// </summary>
        public IList<IDependencyDefinition> CheckDependencies(int parameterId)
        {
            IList<IDependencyDefinition> outDependencyList = null;

            if (CheckValidity())
            {
                _writer.CheckDependencies(_currentECUSourceAddress, parameterId, out outDependencyList);
            }

            return outDependencyList;
        }

        public bool IsTISSupported(int tisID)
        {
            bool tisSupported = false;

            if (CheckValidity())
            {
                tisSupported = _dependencyEvaluator.IsTISSupported(_currentECUSourceAddress, tisID);
            }

            return tisSupported;
        }

        /// <summary>
        /// Only tisId and the current source address are used to reach the answer; the same
        /// dependency evaluator check as IsTISSupported decides the result.
        /// </summary>
        public bool IsTISEnabled(int tisId, int connectionId, int ecuId)
        {
            bool isTISSupported =true;

            if (CheckValidity())
            {
                isTISSupported = _dependencyEvaluator.IsTISSupported(_currentECUSourceAddress, tisId);
            }

            return isTISSupported;
        }

        public abstract bool IsReadBlocked(int parameterId);

        /// <summary>
        /// This does not call CheckValidity.
        /// </summary>
        public bool HasDesiredValue(int parameterId)
        {
            return _desiredValueManager.HasDesiredValue(parameterId);
        }

        /// <summary>
        /// The checks run one after another and each match overwrites the code. If an exception
        /// matches more than one type, the later check wins, so a ProtocolLayerException's own
        /// ErrorCode takes priority. Any other exception gives PCLUNK.
        /// </summary>
        public int GetPCLErrorCode(Exception ex, object Parameter)
        {
            int returnCode = ProtocolLayerErrorCodes.PCLUNK;

            if (ex is DataReadException)
            {
                returnCode = ProtocolLayerErrorCodes.PCLREADGROUP;
            }

            if (ex is DataWriteException)
            {
                returnCode = ProtocolLayerErrorCodes.PCLWRITEGROUP;
            }

            if (ex is ProtocolLayerException)
            {
                returnCode = ((ProtocolLayerException)ex).ErrorCode;
            }
            return returnCode;
        }

        #region event registration

        /// <summary>
        /// A callback is tied to the source address it was registered with and only fires while
        /// that address is current. Registering the same address and delegate again, compared with
        /// delegate equality, is ignored.
        /// </summary>
        public void AddParameterWrittenCallback(int sourceAddress, Action<int, object, bool> callback)
        {
            var cb = new Tuple<int, Action<int, object, bool>>(sourceAddress, callback);
            if (!_writeCallbacks.Exists(x => x.Item1 == sourceAddress && x.Item2 == callback))
                _writeCallbacks.Add(cb);
        }

        /// <summary>
        /// The matching entries are copied with ToList before removal, so the list is not changed
        /// while it is being enumerated.
        /// </summary>
        public void RemoveParameterWrittenCallback(int sourceAddress, Action<int, object, bool> callback)
        {
            foreach (var cb in _writeCallbacks.Where(cb => cb.Item1==sourceAddress && cb.Item2 == callback).ToList())
                _writeCallbacks.Remove(cb);
        }

        public void AddOperationExecutedCallback(int sourceAddress, Action<int, IParameterValueGroup> callback)
        {
            var cb = new Tuple<int, Action<int, IParameterValueGroup>>(sourceAddress, callback);
            if (!_operationCallbacks.Exists(x => x.Item1 == sourceAddress && x.Item2 == callback))
                _operationCallbacks.Add(cb);
        }

        public void RemoveOperationExecutedCallback(int sourceAddress, Action<int, IParameterValueGroup> callback)
        {
            foreach (var cb in _operationCallbacks.Where(cb => cb.Item1 == sourceAddress && cb.Item2 == callback).ToList())
                _operationCallbacks.Remove(cb);
        }

        /// <summary>
        /// There is only one slot, so each call replaces any earlier callback, even one registered
        /// for another address.
        /// </summary>
        public virtual void AddIsCustomOpExecuteCallbacks(int sourceAddress, Func<int, bool> callback)
        {
            _isCustomExecuteOpCallback = new Tuple<int, Func<int, bool>>(sourceAddress, callback);
        }

        public void RemoveIsCustomOpExecuteCallbacks(int sourceAddress, Func<int, bool> callback)
        {
            _isCustomExecuteOpCallback = null;
        }

        /// <summary>
        /// Duplicate address and delegate pairs are ignored. FireExecuteOperation uses only the
        /// first entry for the current address, so later ones for that address are not called.
        /// </summary>
        public virtual void AddOperationExecuteCallbacks(int sourceAddress, ExecuteOperationDelegate callback)
        {
            var cb = new Tuple<int, ExecuteOperationDelegate>(sourceAddress, callback);
            if (!_executeOpreationCallbacks.Exists(x => x.Item1 == sourceAddress && x.Item2 == callback))
                _executeOpreationCallbacks.Add(cb);
        }

        /// <summary>
        /// Only the first matching entry is removed.
        /// </summary>
        public void RemoveOperationExecuteCallback(int sourceAddress, ExecuteOperationDelegate callback)
        {
            var item = _executeOpreationCallbacks.FirstOrDefault(cb => cb.Item1 == sourceAddress && cb.Item2 == callback);

            if (item != null)
                _executeOpreationCallbacks.Remove(item);
        }

        /// <summary>
        /// Being async void, the caller continues as soon as the first await is reached and cannot
        /// observe when notifications finish. Each callback runs on the thread pool and is awaited
        /// before the next one starts, so callbacks run one at a time in registration order. In
        /// programming mode nothing is reported.
        /// </summary>
        protected async void FireParameterWritten(int identifier, object value, bool valueIsRaw)
        {
            if (Service.ContextVariables.Variables.Instance.IsProgrammingMode)
                return;

            // The matching callbacks are copied before the first await, so adding or removing a
            // write callback while notifications are running does not change the sequence.
            foreach (var _cb in _writeCallbacks.Where(x => x.Item1 == _currentECUSourceAddress).ToList())
            {
                await Task.Run(() => { _cb.Item2(identifier, value, valueIsRaw); });
            }
        }

        /// <summary>
        /// Works like FireParameterWritten: skipped in programming mode, filtered by the current
        /// source address, and run sequentially on the thread pool.
        /// </summary>
        protected async void FireOperationExecuted(int operationId, IParameterValueGroup inputArgs)
        {
            if (Service.ContextVariables.Variables.Instance.IsProgrammingMode)
                return;

            foreach (var _cb in _operationCallbacks.Where(x => x.Item1 == _currentECUSourceAddress).ToList())
            {
                await Task.Run(() => _cb.Item2(operationId, inputArgs));
            }
        }

        /// <summary>
        /// Returns false when no callback is set or when it was registered for a different source
        /// address, so the operator path is used.
        /// </summary>
        protected bool FireIsCustomExecuteOperation(int operationId)
        {
            bool result = false;

            if (_isCustomExecuteOpCallback != null)
            {
                if (_isCustomExecuteOpCallback.Item1 == _currentECUSourceAddress)
                {
                    var _isCustomCB = _isCustomExecuteOpCallback.Item2;

                    result = _isCustomCB(operationId);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns PCLUNK with null outputs when no executor is registered for the current source
        /// address.
        /// </summary>
        protected int FireExecuteOperation(int operationId, IParameterValueGroup inputArgs, out IGroup outputArgs)
        {
            int result = ProtocolLayerErrorCodes.PCLUNK;
            outputArgs = null;

            var _cb = _executeOpreationCallbacks.FirstOrDefault(SPN => SPN.Item1 == _currentECUSourceAddress);

            if (_cb != null)
            {
                result = _cb.Item2(operationId, inputArgs, out outputArgs);
            }

            return result;
        }

        /// <summary>
        /// The address used by all callback filters is that of the connection's ECU _currentECUId.
        /// If no ECU has that id, the address stays as it was.
        /// </summary>
        protected void UpdateCallbacksForCurrentSourceAddress()
        {
            // The loop does not stop at the first match, so if several systems contain this ECU
            // id, the last one enumerated sets the address.
            foreach (ISystem system in _connection.Systems)
            {
                IECU ecu = system.GetECU(_currentECUId);
                if (ecu != null)
                {
                    _currentECUSourceAddress = ecu.SourceAddress;
                }
            }
        }

        #endregion

        #endregion

        #region constructor
        /// <summary>
        /// The status handler is attached before the helpers are created, so status changes are
        /// tracked from construction onward.
        /// </summary>
        protected DataService(IConnection connection,
                              IReader reader,
                              IWriter writer,
                              IOperator operExec,
                              IDependencyDefinitionProvider depDefProvider,
                              INonStandardEntityEvaluator nonStandardEntityEvaluator)
        {

            _connection = connection;
            _connection.ConnectionStatusChanged += OnConnectionStatusChanged;

            // The callback lists are created before InitializeHelperComponents runs, so an
            // override can already register callbacks.
            _operationCallbacks = new List<Tuple<int, Action<int, IParameterValueGroup>>>();
            _writeCallbacks = new List<Tuple<int, Action<int, object, bool>>>();
            _executeOpreationCallbacks = new List<Tuple<int, ExecuteOperationDelegate>>();

            // This virtual call runs before the derived constructor's body, so the override cannot
            // rely on fields that the body sets. Nothing in this class assigns _reader, _writer,
            // _operator, _dependencyEvaluator or _desiredValueManager, so the override must set
            // them.
            InitializeHelperComponents(reader, writer, operExec, depDefProvider, nonStandardEntityEvaluator);
        }

        protected abstract void InitializeHelperComponents(IReader reader, IWriter writer, IOperator operExec, IDependencyDefinitionProvider depDefProvider, INonStandardEntityEvaluator nonStandardEntityEvaluator);
        #endregion

        #region private methods
        /// <summary>
        /// The connection status is checked before _closed, so a closed service on a terminated
        /// connection throws ConnectionClosedException rather than SDKClosedException. The method
        /// never returns false.
        /// </summary>
        protected bool CheckValidity()
        {
            if (_connectionStatus == ConnectionStatus.ConnectionTerminated || _connectionStatus == ConnectionStatus.ConnectionToDatalinkLost)
            {
                throw new ConnectionClosedException();
            }

            if (_closed == true)
            {
                throw new SDKClosedException();
            }

            return true;
        }

        /// <summary>
        /// Only DataWriteException is caught and logged, so a failed save does not undo the write
        /// or stop the notification that follows. Other exceptions propagate to the caller. Array
        /// writes pass the array id as parameterId.
        /// </summary>
        protected void SaveChanges(bool saveChanges, int parameterId = 0)
        {
            if (saveChanges == true)
            {
                try
                {
                    _writer.SaveChanges(parameterId);
                }
                catch (DataWriteException ex)
                {
                    ExceptionLogger.LogException("DataService.SaveChanges", ex.Message);
                }
            }
        }

        /// <summary>
        /// Stores only the latest status. CheckValidity reads it on each call, so requests start
        /// throwing as soon as a terminating status arrives.
        /// </summary>
        private void OnConnectionStatusChanged(object o, ConnectionStatusEventArgs ag)
        {
            _connectionStatus = ag.Status;
        }

        /// <summary>
        /// Array writes save but do not notify write callbacks.
        /// </summary>
        public void WriteArray<T>(int arrayId, T arrayValueList, bool valueIsRaw, bool saveChanges)
        {
            if (CheckValidity())
            {
                _writer.WriteArray(_currentECUSourceAddress, arrayId, arrayValueList, valueIsRaw);
                SaveChanges(saveChanges, arrayId);
            }
        }

        public void WriteArray(int arrayId, object arrayValueList, bool valueIsRaw, bool saveChanges)
        {
            if (CheckValidity())
            {
                _writer.WriteArray(_currentECUSourceAddress, arrayId, arrayValueList, valueIsRaw);
                SaveChanges(saveChanges, arrayId);
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// _closed is set first so that later guarded calls throw SDKClosedException. The
        /// desired-value manager and dependency evaluator are not disposed here.
        /// </summary>
        public void Close()
        {
            _closed = true;
            _reader.Dispose();
            _writer.Dispose();
            _operator.Dispose();
        }

        #endregion

        #region protected members

        protected IConnection _connection;

        protected int _Id;

        /// <summary>
        /// Used by UpdateCallbacksForCurrentSourceAddress to find the ECU whose source address
        /// becomes current.
        /// </summary>
        protected int _currentECUId;

        /// <summary>
        /// This address is passed to every reader, writer, operator and evaluator call and is used
        /// to filter all callbacks. It keeps its default of 0 until
        /// UpdateCallbacksForCurrentSourceAddress finds the ECU.
        /// </summary>
        protected int _currentECUSourceAddress;

        protected ParameterFactory _parameterFactory;

        protected NonStandardEntityEvaluator _nonStandardEntityEvaluator;

        protected ECUDataReader _reader;

        protected DataWriter _writer;

        protected OperationExecutioner _operator;

        protected DependencyEvaluator _dependencyEvaluator;

        protected DesiredValueManager _desiredValueManager;

        /// <summary>
        /// Written only by OnConnectionStatusChanged.
        /// </summary>
        protected ConnectionStatus _connectionStatus;

        protected bool _closed;

        /// <summary>
        /// Each entry pairs a source address with a callback. Entries are unique per address and
        /// delegate pair.
        /// </summary>
        protected List<Tuple<int, Action<int, IParameterValueGroup>>> _operationCallbacks;

        protected List<Tuple<int, Action<int, object, bool>>> _writeCallbacks;

        /// <summary>
        /// A single slot of source address and predicate; null means every operation goes to the
        /// operator.
        /// </summary>
        protected Tuple<int, Func<int, bool>> _isCustomExecuteOpCallback;

        protected List<Tuple<int, ExecuteOperationDelegate>> _executeOpreationCallbacks;

        #endregion

    }
}
