namespace Torlalor.INSITE.Kernel.MonitorServices
{
    using Torlalor.INSITE.Kernel.ECMServicesAPI;
    using Torlalor.INSITE.Kernel.EvaluatorServices;
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Service that monitors ECUs.
    /// </summary>
    [ComSourceInterfaces(typeof(IMonitorEvents))]
    internal class MonitorService : IMonitorService
    {
        /// <summary>
        /// The next Id that should be used.  This variable is used for issueing unique identifiers for the monitor services.
        /// </summary>
        protected static int _nextMonitorServiceId = 1;

        /// <summary>
        /// Monitor service identifier
        /// </summary>
        protected int _Id;

        /// <summary>
        /// Connection identifier
        /// </summary>
        protected int _connectionId;

        /// <summary>
        /// Data service
        /// </summary>
        protected IECUDataService _dataService = null;

        /// <summary>
        /// Monitor
        /// </summary>
        protected Monitor _monitor;

        /// <summary>
        /// Logger object.
        /// </summary>
        protected Logger _logger = null;

        /// <summary>
        /// Custom trigger manager
        /// </summary>
        protected CustomTriggerManager _customTriggerManager = null;

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="connectionId">Connection identifier</param>
        /// <param name="dataService">Data service</param>
        /// <param name="parameterFactory">Parameter factory</param>
        /// <param name="parameterManager">Monitored parameter manager</param>
        public MonitorService(int connectionId,
            IECUDataService dataService,
            IParameterFactory parameterFactory,
            MonitoredParameterManager parameterManager)
        {
            _Id = System.Threading.Interlocked.Increment(ref _nextMonitorServiceId) - 1;
            _connectionId = connectionId;
            _dataService = dataService;
            _monitor = new Monitor(connectionId, parameterManager);
            _customTriggerManager = new CustomTriggerManager(_monitor);
            _monitor.CustomTriggerManager = _customTriggerManager;
            _logger = new Logger(_monitor);
            _monitor.Logger = _logger;
            _monitor.RawValueUpdated += (sender, e) => RawValueUpdated?.Invoke(this, e);
            _monitor.DisplayValueUpdated += (sender, e) => DisplayValueUpdated?.Invoke(this, e);
            _monitor.MonitorParameterReceived += (sender, e) => MonitorParameterReceived?.Invoke(this, e);
        }

        /// <summary>
        /// Ctor of a service that monitors in its own way.
        /// </summary>
        protected MonitorService()
        {
        }

        /// <summary>
        /// Gets the data service
        /// </summary>
        public IDataService DataService => _dataService;

        /// <summary>
        /// Gets the unique identifier for this monitor service.
        /// </summary>
        public virtual int Id => _Id;

        /// <summary>
        /// Tells whether the monitor service is active.
        /// </summary>
        public virtual bool IsActive
        {
            // A service whose monitor has not been created yet reports as inactive rather than
            // throwing, so callers can query state at any time.
            get
            {
                // The monitor is only set once monitoring has been set up; until then this field
                // stays null.
                if (this._monitor != null)
                {
                    // Activity is taken from the monitor itself, so this value follows its state
                    // and is never cached here.
                    return this._monitor.IsActive;
                }
                // No monitor means nothing can be polling, so false is the only consistent answer.
                return false;
            }
        }

        /// <summary>
        /// Event that is raised when a new display value are received by the monitor service.
        /// </summary>
        public virtual event EventHandler<DisplayValueUpdatedEventArgs> DisplayValueUpdated;

        /// <summary>
        /// Event that is raised when a new raw value are received by the monitor service.
        /// </summary>
        public virtual event EventHandler<RawValueUpdatedEventArgs> RawValueUpdated;

        /// <summary>
        /// Event that is raised when a parameter is received by the monitor service.
        /// </summary>
        public virtual event EventHandler<MonitorParameterReceivedEventArgs> MonitorParameterReceived;

        /// <summary>
        /// Event that is raised when a group poll is completed by the monitor service.
        /// </summary>
        public virtual event EventHandler<MonitorParameterReadCompleteEventArgs> MonitorParameterReadCompleted;

        /// <summary>
        /// Gets the Logger
        /// </summary>
        public virtual ILogger Logger => _logger as ILogger;

        /// <summary>
        /// Gets the CustomTriggerManager
        /// </summary>
        public virtual ICustomTriggerManager CustomTriggerManager => _customTriggerManager as ICustomTriggerManager;

        /// <summary>
        /// Adds a group to monitor.
        /// </summary>
        public virtual IList<int> AddGroup(IParameterGroup groupForMonitoring, int ECUId, int samplingRate, TriggerType triggerType)
        {
            return _monitor.AddGroup(groupForMonitoring, ECUId, samplingRate, triggerType);
        }

        /// <summary>
        /// Adds a single parameter to monitor.
        /// </summary>
        public virtual void AddParameter(int parameterId, int ECUId, int samplingRate, TriggerType triggerType)
        {
            _monitor.AddParameter(parameterId, ECUId, samplingRate, triggerType, true);
        }

        /// <summary>
        /// Removes a group from monitoring
        /// </summary>
        public virtual void RemoveGroup(IParameterGroup monitoredParameters, int ECUId)
        {
            _monitor.RemoveGroup(monitoredParameters, ECUId);
        }

        /// <summary>
        /// Removes a group from monitoring
        /// </summary>
        public virtual void RemoveGroupForModule(int ECUId)
        {
            _monitor.RemoveGroupForModule(ECUId);
        }

        /// <summary>
        /// Removes a single parameter from monitoring
        /// </summary>
        public virtual void RemoveParameter(int parameterId, int ECUId)
        {
            _monitor.RemoveParameter(parameterId, ECUId);
        }

        /// <summary>
        /// Sets the Monitor service state to Monitoring.  Has no effect if already Monitoring.
        /// </summary>
        public virtual void StartMonitoring()
        {
            _monitor.StartMonitoring();
        }

        /// <summary>
        /// Sets the Monitor service state to Idle.  Has no effect if already Idle.
        /// </summary>
        public virtual void StopMonitoring()
        {
            _monitor.StopMonitoring();
        }

        /// <summary>
        /// Sets the sampling rate for the monitor service.  Changes the sampling rate for all parameters and parameter groups being monitored.
        /// </summary>
        public virtual void SetSamplingRate(int samplingRate)
        {
            _monitor.SetSamplingRate(samplingRate);
        }
    }
}
