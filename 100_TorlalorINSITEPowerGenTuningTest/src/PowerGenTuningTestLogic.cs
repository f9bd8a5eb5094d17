using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using ECMSERVICESAPILib;
using Torlalor.INSITE.CNL.Security;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.CNL.Factory;

namespace Torlalor.INSITE.PowerGenTuningTest
{
    /// <summary>
    /// The ProgId and Guid form the COM identity; changing either breaks clients already registered
    /// against them.
    /// </summary>
    [ProgId("Torlalor.PowerGenTuningTestLogic.1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("52DCB5E5-B943-488c-864A-17D52EEC6141")]
    public class PowerGenTuningTestLogic : ECMTestHelper, IPowerGenTuningTestLogic
    {
        /// <summary>
        /// Set in Init: the lock of the running flag, the texts, the monitors, the values the ECM
        /// holds now and whether each is locked (by index) and the values it held when the logic
        /// loaded (by id). _toolSecurity is set by nothing here.
        /// </summary>
        private object _syncRoot;
        private ILocalizedStringProvider _stringProvider;
        private IMonitorManager _monitorManager;
        private string[] _parameterValues;
        private bool[] _parameterLocked;
        private Dictionary<string, string> _originalParameterValues;
        private bool _isTestRunning;
        private ToolSecurity _toolSecurity;
        private IECUDataService _dataService;
        private readonly List<IMonitor> _runningMonitors = new List<IMonitor>();

        /// <summary>
        /// A window of the thread that loaded the logic (the page's): monitored values are handed
        /// to that thread through it.
        /// </summary>
        private Control _invoker;

        /// <summary>
        /// event for handling errors
        /// </summary>
        public event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

         /// <summary>
         /// event for handling updated monitors
         /// </summary>
        public event EventHandler<MonitorDataChangedEventArgs> MonitorDataChanged;

        /// <summary>
        /// event for handling updated parameters
        /// </summary>
        public event EventHandler<ParameterUpdatedEventArgs> ParameterUpdated;

        /// <summary>
        /// event for handling updated status
        /// </summary>
        public event EventHandler<StatusUpdatedEventArgs> StatusUpdated;

        /// <summary>
        /// event for handling user input
        /// </summary>
        public event EventHandler<UserInputNeededEventArgs> UserInputNeeded;

        /// <summary>
        /// Holds the answer to the last UserInputNeeded request; stays at the DialogResult default
        /// until a caller sets it.
        /// </summary>
        public DialogResult LastUserInput { get; set; }

        public PowerGenTuningTestLogic()
        {
            // Only logs; no field is set here, and Init receives the registry key path.
            LOG(LogLevelEnum.Info, "PowerGenTuningTestLogic constructor");
        }

        /// <summary>
        /// Takes the services and the texts and reads the tunable parameters' values, which are
        /// kept as their original values, and their locks.
        /// </summary>
        protected override void Init(string regKeyPath)
        {
            try
            {
                _syncRoot = new object();
                _stringProvider = new LocalizedStringProvider
                {
                    StringTable = new ResourceManager(typeof(PowerGenTuningTestLogic).Namespace + ".PowerGenTuningTestResources", typeof(PowerGenTuningTestLogic).Assembly)
                };
                _invoker = new Control();
                _invoker.CreateControl();
                _dataService = (IECUDataService)GetSubSystem(typeof(IECUDataService), SubSystemIDs.DataService, new Version(1, 1), true);
                _monitorManager = (IMonitorManager)GetSubSystem(typeof(IMonitorManager), SubSystemIDs.MonitorManager, new Version(1, 0), true);
                _monitorManager.DataChanged += OnMonitorDataChanged;

                string[] tokens = PowerGenTuningTestTokens.TunableParameters;
                _parameterValues = new string[tokens.Length];
                _parameterLocked = new bool[tokens.Length];
                _originalParameterValues = new Dictionary<string, string>();
                for (int i = 0; i < tokens.Length; i++)
                {
                    _parameterValues[i] = ReadDisplayValue(tokens[i]);
                    _originalParameterValues[tokens[i]] = _parameterValues[i];
                }
                ReadLocks();
            }
            catch (Exception ex)
            {
                HandleException(ex);
                OnErrorOccurred(PowerGenTuningTestLogicError.InitMethodFailed);
            }
        }

        /// <summary>
        /// Stops a running test (the tuned values stay) and lets go of the monitors.
        /// </summary>
        protected override void UnLoad()
        {
            try
            {
                if (IsTestRunning)
                {
                    RunOperation(PowerGenTuningTestTokens.StopState);
                    EndTest();
                }
                if (_monitorManager != null)
                {
                    _monitorManager.DataChanged -= OnMonitorDataChanged;
                }
                if (_invoker != null)
                {
                    _invoker.Dispose();
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
                OnErrorOccurred(PowerGenTuningTestLogicError.UnloadMethodFailed);
            }
        }

        /// <summary>
        /// Checks the preconditions: the ECM's metadata has the tunable parameters and the ECM
        /// allows them to be tuned. One not met is told through StatusUpdated.
        /// </summary>
        /// <returns></returns>
        public bool CheckPreconditions()
        {
            string message = null;
            try
            {
                int ecuType = ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
                foreach (string token in PowerGenTuningTestTokens.TunableParameters)
                {
                    if (!ECMServices.MetadataServices.ParameterDefinitions.IsParameterSupported(ecuType, ToId(token)))
                    {
                        message = "NotSupported";
                    }
                }
                if (message == null && ReadDisplayValue(PowerGenTuningTestTokens.TuningEnable) != "1")
                {
                    message = "TuningNotEnabled";
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
                message = "NotSupported";
            }
            if (message != null)
            {
                OnStatusUpdated(message);
            }
            return message == null;
        }

        /// <summary>
        /// Starts the tuning: runs the test's operation with the start state and follows the
        /// tunable parameters. A test that runs already starts nothing.
        /// </summary>
        public void StartTest()
        {
            if (IsTestRunning)
            {
                return;
            }
            if (!RunOperation(PowerGenTuningTestTokens.StartState))
            {
                OnErrorOccurred(PowerGenTuningTestLogicError.UnknownError);
                return;
            }
            lock (_syncRoot)
            {
                _isTestRunning = true;
            }
            foreach (string token in PowerGenTuningTestTokens.TunableParameters)
            {
                IMonitor monitor = _monitorManager.GetMonitor(token);
                _runningMonitors.Add(monitor);
                monitor.Start(0, 1000);
            }
            OnStatusUpdated("TestRunning");
        }

        /// <summary>
        /// Stops the test. When a value differs from its original, the user is asked whether to
        /// keep the tuned values; No writes the originals back. A stop the ECM does not take is
        /// reported and leaves the test running.
        /// </summary>
        /// <returns>false when the ECM did not take the stop.</returns>
        public bool StopTest()
        {
            if (!IsTestRunning)
            {
                return true;
            }
            bool changed = false;
            for (int i = 0; i < _parameterValues.Length; i++)
            {
                changed |= _parameterValues[i] != GetOriginalParameterValue(i);
            }
            if (changed)
            {
                OnUserInputNeeded(new UserInputNeededEventArgs(GetText("KeepValuesQuestion"), GetText("Title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question));
                if (LastUserInput == DialogResult.No)
                {
                    string[] originals = new string[_parameterValues.Length];
                    for (int i = 0; i < originals.Length; i++)
                    {
                        originals[i] = GetOriginalParameterValue(i);
                    }
                    Write(originals);
                }
            }
            if (!RunOperation(PowerGenTuningTestTokens.StopState))
            {
                OnErrorOccurred(PowerGenTuningTestLogicError.StopTestMethodFailed);
                return false;
            }
            EndTest();
            OnStatusUpdated("TestStopped");
            return true;
        }

        /// <summary>
        /// The connection is lost: the test ends without the ECM (its monitors stop).
        /// </summary>
        public void OnConnectionInterrupted()
        {
            if (IsTestRunning)
            {
                EndTest();
                OnStatusUpdated("ConnectionInterrupted");
            }
        }

        #region ParamLoading

        /// <summary>
        /// The parameter's display name and unit from the ECM's metadata; null when the metadata
        /// cannot be read.
        /// </summary>
        public ParameterDisplayInfo ReadParameterDisplayInfo(string parameterId)
        {
            try
            {
                IMetadataServices metadata = ECMServices.MetadataServices;
                int ecuType = ECMServices.Connections.Get(ConnectionId).Systems[0].GetECU(ModuleId).ECUType;
                IParameterDefinition definition = metadata.ParameterDefinitions.GetParameterDefinition(ecuType, ToId(parameterId));
                return new ParameterDisplayInfo(metadata.GetParameterDisplayNameInEnglish(ToId(parameterId), ecuType),
                    definition == null ? string.Empty : metadata.GetUnitShortNameInEnglish(definition.UnitId));
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return null;
            }
        }


        /// <summary>
        /// Gets the parameter limits: its lower and upper limit as the ECM holds them; null for a
        /// parameter that is not tunable or whose limits cannot be read.
        /// </summary>
        /// <param name="parameterId">The parameter id.</param>
        /// <returns></returns>
        public ParameterLimits GetParameterLimits(string parameterId)
        {
            int index = Array.IndexOf(PowerGenTuningTestTokens.TunableParameters, parameterId);
            double minimum, maximum;
            if (index < 0
                || !double.TryParse(ReadDisplayValue(PowerGenTuningTestTokens.LowerLimits[index]), NumberStyles.Float, CultureInfo.InvariantCulture, out minimum)
                || !double.TryParse(ReadDisplayValue(PowerGenTuningTestTokens.UpperLimits[index]), NumberStyles.Float, CultureInfo.InvariantCulture, out maximum))
            {
                return null;
            }
            return new ParameterLimits(minimum, maximum);
        }

        /// <summary>
        /// Writes the new values (by index; null or empty: unchanged) while the test runs. A value
        /// that is no number or lies outside its limits is told through StatusUpdated and nothing
        /// is written; a locked parameter is left as it is. Each value written is read back and
        /// raised through ParameterUpdated; a write the ECM does not take is reported.
        /// </summary>
        public void WriteParameters(string[] parameterValues)
        {
            if (parameterValues == null)
            {
                return;
            }
            if (!IsTestRunning)
            {
                OnStatusUpdated("TestNotRunning");
                return;
            }
            ReadLocks();
            string[] tokens = PowerGenTuningTestTokens.TunableParameters;
            for (int i = 0; i < tokens.Length && i < parameterValues.Length; i++)
            {
                if (string.IsNullOrEmpty(parameterValues[i]) || _parameterLocked[i])
                {
                    continue;
                }
                double value;
                ParameterLimits limits = GetParameterLimits(tokens[i]);
                string name = ReadParameterDisplayInfo(tokens[i])?.DisplayName;
                if (!double.TryParse(parameterValues[i], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                {
                    OnStatusUpdated(string.Format(CultureInfo.CurrentCulture, GetText("NotANumber"), name, parameterValues[i]), false);
                    return;
                }
                if (limits == null || value < limits.Minimum || value > limits.Maximum)
                {
                    OnStatusUpdated(string.Format(CultureInfo.CurrentCulture, GetText("OutsideLimits"), name, parameterValues[i],
                        limits == null ? "-" : limits.Minimum.ToString(CultureInfo.CurrentCulture),
                        limits == null ? "-" : limits.Maximum.ToString(CultureInfo.CurrentCulture)), false);
                    return;
                }
            }
            if (Write(parameterValues))
            {
                OnStatusUpdated("ValuesWritten");
            }
        }

        /// <summary>
        /// Gets the original parameter value.
        /// </summary>
        /// <param name="parameterIndex">The parameter index.</param>
        /// <returns>The value the ECM held when the logic loaded; null for an index out of range.</returns>
        public string GetOriginalParameterValue(int parameterIndex)
        {
            string value = null;
            if (_originalParameterValues != null && parameterIndex >= 0 && parameterIndex < PowerGenTuningTestTokens.TunableParameters.Length)
            {
                _originalParameterValues.TryGetValue(PowerGenTuningTestTokens.TunableParameters[parameterIndex], out value);
            }
            return value;
        }

        #endregion


        // Gets the dependency tooltip message for the parameter at the given index
        public string GetDependencyTooltipMsg(int parameterIndex)
        {
            // Null for a parameter that depends on none or is not locked by it.
            if (_parameterLocked == null || parameterIndex < 0 || parameterIndex >= _parameterLocked.Length || !_parameterLocked[parameterIndex])
            {
                return null;
            }
            return string.Format(CultureInfo.CurrentCulture, GetText("DependencyLocked"),
                ReadParameterDisplayInfo(PowerGenTuningTestTokens.TunableParameters[parameterIndex])?.DisplayName,
                ReadParameterDisplayInfo(PowerGenTuningTestTokens.Dependencies[parameterIndex])?.DisplayName);
        }

        private bool IsTestRunning
        {
            get
            {
                lock (_syncRoot ?? this)
                {
                    return _isTestRunning;
                }
            }
        }

        private static int ToId(string token)
        {
            return int.Parse(token, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private void LOG(LogLevelEnum level, string message)
        {
            Logger.Log(level == LogLevelEnum.Error ? MessageType.Error : MessageType.Info, message);
        }

        private string GetText(string name)
        {
            return _stringProvider == null ? "#" + name : _stringProvider.GetLocalizedString(name);
        }

        /// <summary>
        /// The parameter's display value as the ECM gives it; null when it cannot be read.
        /// </summary>
        private string ReadDisplayValue(string token)
        {
            try
            {
                IParameter parameter = _dataService.ReadParameter(ToId(token));
                if (parameter != null && parameter.LastReadStatus == ECMServicesErrorCodes.NoError)
                {
                    return parameter.DisplayValue;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            return null;
        }

        /// <summary>
        /// A parameter with a dependency is locked while the dependency does not read 1.
        /// </summary>
        private void ReadLocks()
        {
            for (int i = 0; i < _parameterLocked.Length; i++)
            {
                string dependency = PowerGenTuningTestTokens.Dependencies[i];
                _parameterLocked[i] = dependency != null && ReadDisplayValue(dependency) != "1";
            }
        }

        /// <summary>
        /// Writes the values (by index) that differ from the ECM's, reads each back and raises it;
        /// false when a write failed (reported).
        /// </summary>
        private bool Write(string[] values)
        {
            string[] tokens = PowerGenTuningTestTokens.TunableParameters;
            for (int i = 0; i < tokens.Length && i < values.Length; i++)
            {
                if (string.IsNullOrEmpty(values[i]) || _parameterLocked[i] || values[i] == _parameterValues[i])
                {
                    continue;
                }
                try
                {
                    _dataService.WriteParameter(ToId(tokens[i]), (object)values[i], false, false);
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                    OnErrorOccurred(PowerGenTuningTestLogicError.WriteParametersMethodFailed);
                    return false;
                }
                _parameterValues[i] = ReadDisplayValue(tokens[i]) ?? values[i];
                ParameterUpdated?.Invoke(this, new ParameterUpdatedEventArgs(tokens[i], _parameterValues[i], _parameterLocked[i]));
            }
            return true;
        }

        /// <summary>
        /// Runs the test's operation with the test state; true when the ECM took it.
        /// </summary>
        private bool RunOperation(int testState)
        {
            try
            {
                IParameterValueGroup inputArgs = new ParameterValueGroup();
                inputArgs.Add(PowerGenTuningTestTokens.TestStateToken, testState);
                IGroup outParams;
                return _dataService.ExecuteOperation(PowerGenTuningTestTokens.OperationId, inputArgs, out outParams) == 0;
            }
            catch (Exception ex)
            {
                HandleException(ex);
                return false;
            }
        }

        private void EndTest()
        {
            lock (_syncRoot)
            {
                _isTestRunning = false;
            }
            foreach (IMonitor monitor in _runningMonitors)
            {
                try
                {
                    monitor.Stop();
                }
                catch (Exception ex)
                {
                    HandleException(ex);
                }
            }
            _runningMonitors.Clear();
        }

        /// <summary>
        /// A monitored value, handed to the page's thread while the test runs.
        /// </summary>
        private void OnMonitorDataChanged(object sender, MonitorDataChangedEventArgs e)
        {
            Control target = _invoker;
            if (target != null && target.IsHandleCreated && !target.IsDisposed && IsTestRunning)
            {
                target.BeginInvoke((MethodInvoker)delegate
                {
                    if (IsTestRunning)
                    {
                        MonitorDataChanged?.Invoke(this, e);
                    }
                });
            }
        }

        private void OnStatusUpdated(string text, bool isName = true)
        {
            StatusUpdated?.Invoke(this, new StatusUpdatedEventArgs(isName ? GetText(text) : text));
        }

        private void OnUserInputNeeded(UserInputNeededEventArgs args)
        {
            UserInputNeeded?.Invoke(this, args);
        }

        private void OnErrorOccurred(PowerGenTuningTestLogicError error)
        {
            LOG(LogLevelEnum.Error, "PowerGenTuningTestLogic: " + error);
            ErrorOccurred?.Invoke(this, new ErrorOccurredEventArgs(error));
        }
    }
    #region events
    public class ErrorOccurredEventArgs : EventArgs
    {
        public PowerGenTuningTestLogicError Error { get; set; }

        public ErrorOccurredEventArgs(PowerGenTuningTestLogicError error)
        {
            Error = error;
        }
    }

    /// <summary>
    /// MonitorDataChanged uses MonitorDataChangedEventArgs, not this type.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        public string ParameterId { get; set; }
        public string NewValue { get; set; }

        public MonitorUpdatedEventArgs(string parameterId, string newValue)
        {
            ParameterId = parameterId;
            NewValue = newValue;
        }
    }

    public class ParameterUpdatedEventArgs : EventArgs
    {
        public string ParameterId { get; set; }
        public string NewValue { get; set; }
        public bool Locked { get; set; }

        public ParameterUpdatedEventArgs(string parameterId, string newValue, bool locked)
        {
            ParameterId = parameterId;
            NewValue = newValue;
            Locked = locked;
        }
    }

    public class StatusUpdatedEventArgs : EventArgs
    {
        public string Message { get; set; }

        public StatusUpdatedEventArgs(string message)
        {
            Message = message;
        }
    }
    #endregion
}
