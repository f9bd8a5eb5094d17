using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.MessageLogger;
using MonitorUpdatedEventArgs = Torlalor.INSITE.Kernel.MonitorServices.MonitorUpdatedEventArgs;

namespace Torlalor.INSITE.Kernel.MonitorServicesPreGTIS45
{
	/// <summary>
	/// The monitor service of a pre-GTIS4.5 connection: it reads its parameters through the
	/// connection's reader, each at its sampling rate, while it monitors, and raises each value;
	/// a parameter with the Custom trigger type only when one of its custom triggers matches.
	/// It is the Utilities instance the log files format their timestamps with.
	/// </summary>
	internal class Monitor : Utilities, IMonitorService
	{
		private static int lastId;

		private readonly int id;
		private readonly int connectionId;
		private readonly IDataService dataService;
		private readonly Logger logger;
		private readonly CustomTriggerManager customTriggerManager;
		/// <summary>The monitored parameters by id.</summary>
		private readonly Dictionary<int, ParameterSetting> parameters = new Dictionary<int, ParameterSetting>();
		private readonly List<GroupInfo> groups = new List<GroupInfo>();
		/// <summary>The last value read of each parameter.</summary>
		private readonly Dictionary<int, object> lastValues = new Dictionary<int, object>();
		private CancellationTokenSource polling;

		public Monitor(int connectionId, IDataService dataService)
		{
			this.id = Interlocked.Increment(ref lastId);
			this.connectionId = connectionId;
			this.dataService = dataService;
			instance = this;
			customTriggerManager = new CustomTriggerManager(this);
			logger = new Logger(this);
		}

		public int Id
		{
			get { return id; }
		}

		public int ConnectionId
		{
			get { return connectionId; }
		}

		public bool IsActive
		{
			get { return polling != null; }
		}

		public IDataService DataService
		{
			get { return dataService; }
		}

		public ILogger Logger
		{
			get { return logger; }
		}

		public ICustomTriggerManager CustomTriggerManager
		{
			get { return customTriggerManager; }
		}

		public event EventHandler<DisplayValueUpdatedEventArgs> DisplayValueUpdated;

		public event EventHandler<RawValueUpdatedEventArgs> RawValueUpdated;

		public event EventHandler<MonitorParameterReceivedEventArgs> MonitorParameterReceived;

		public event EventHandler<MonitorParameterReadCompleteEventArgs> MonitorParameterReadCompleted;

		/// <summary>A parameter was added to or removed from the monitor.</summary>
		public event EventHandler<MonitorUpdatedEventArgs> ParameterChanged;

		/// <summary>Monitoring started on the connection's ECUs.</summary>
		public event EventHandler SetupCompleted;

		public IList<int> AddGroup(IParameterGroup groupForMonitoring, int ECUId, int samplingRate, TriggerType triggerType)
		{
			lock (parameters)
			{
				groups.Add(new GroupInfo(groupForMonitoring, ECUId, samplingRate, triggerType));
			}
			foreach (int parameterId in groupForMonitoring)
			{
				AddParameter(parameterId, ECUId, samplingRate, triggerType);
			}
			return groupForMonitoring.ToList();
		}

		public void AddParameter(int parameterId, int ECUId, int samplingRate, TriggerType triggerType)
		{
			lock (parameters)
			{
				parameters[parameterId] = new ParameterSetting { ECUId = ECUId, SamplingRate = samplingRate, TriggerType = triggerType };
			}
			OnParameterChanged(MonitorUpdateType.ParameterAdded, parameterId, ECUId);
		}

		public void RemoveGroup(IParameterGroup monitoredParameters, int ECUId)
		{
			lock (parameters)
			{
				groups.RemoveAll(group => group.ParameterGroup == monitoredParameters && group.ECUId == ECUId);
			}
			foreach (int parameterId in monitoredParameters)
			{
				RemoveParameter(parameterId, ECUId);
			}
		}

		public void RemoveGroupForModule(int ECUId)
		{
			List<GroupInfo> removed;
			lock (parameters)
			{
				removed = groups.FindAll(group => group.ECUId == ECUId);
			}
			removed.ForEach(group => RemoveGroup(group.ParameterGroup, ECUId));
		}

		public void RemoveParameter(int parameterId, int ECUId)
		{
			bool removed;
			lock (parameters)
			{
				removed = parameters.Remove(parameterId);
			}
			if (removed)
			{
				OnParameterChanged(MonitorUpdateType.ParameterRemoved, parameterId, ECUId);
			}
		}

		public void SetSamplingRate(int samplingRate)
		{
			lock (parameters)
			{
				foreach (int parameterId in parameters.Keys.ToList())
				{
					ParameterSetting parameter = parameters[parameterId];
					parameter.SamplingRate = samplingRate;
					parameters[parameterId] = parameter;
				}
			}
		}

		/// <summary>
		/// Starts reading the parameters; the connection must be one the monitor services may use.
		/// </summary>
		public void StartMonitoring()
		{
			GetConnection(connectionId);
			if (polling != null)
			{
				return;
			}
			polling = new CancellationTokenSource();
			CancellationToken token = polling.Token;
			Task.Run(() => Poll(token));
			EventHandler handler = SetupCompleted;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		public void StopMonitoring()
		{
			if (polling != null)
			{
				polling.Cancel();
				polling = null;
			}
		}

		/// <summary>The connection's ECUs: their ids and source addresses.</summary>
		public IDictionary<int, int> GetECUs()
		{
			ISystem system = GetSystem(connectionId);
			return system.TorlalorECUs.Cast<IECU>().ToDictionary(ecu => ecu.Id, ecu => ecu.SourceAddress);
		}

		/// <summary>
		/// Reads the parameters that are due, each in turn at its sampling rate, until cancelled.
		/// </summary>
		private async Task Poll(CancellationToken token)
		{
			var nextReads = new Dictionary<int, DateTime>();
			while (!token.IsCancellationRequested)
			{
				List<KeyValuePair<int, ParameterSetting>> due;
				DateTime now = DateTime.Now;
				lock (parameters)
				{
					due = parameters.Where(parameter => !nextReads.ContainsKey(parameter.Key) || nextReads[parameter.Key] <= now).ToList();
				}
				foreach (KeyValuePair<int, ParameterSetting> parameter in due)
				{
					int samplingRate = parameter.Value.SamplingRate > 0 ? parameter.Value.SamplingRate : 1000;
					nextReads[parameter.Key] = (nextReads.ContainsKey(parameter.Key) ? nextReads[parameter.Key] : now).AddMilliseconds(samplingRate);
					Read(parameter.Key, parameter.Value.ECUId, parameter.Value.TriggerType);
				}
				DateTime next;
				lock (parameters)
				{
					next = parameters.Keys.Where(nextReads.ContainsKey).Select(parameterId => nextReads[parameterId]).DefaultIfEmpty(DateTime.Now.AddMilliseconds(100)).Min();
				}
				TimeSpan wait = next - DateTime.Now;
				try
				{
					await Task.Delay(wait > TimeSpan.Zero ? wait : TimeSpan.Zero, token);
				}
				catch (OperationCanceledException)
				{
				}
			}
		}

		/// <summary>The last value read of the parameter (null when none).</summary>
		public object GetLastValue(int parameterId)
		{
			lock (lastValues)
			{
				object value;
				lastValues.TryGetValue(parameterId, out value);
				return value;
			}
		}

		/// <summary>
		/// Reads a parameter and raises its value (null when it could not be read); with the
		/// Custom trigger type (alone), only a value one of its custom triggers matches.
		/// </summary>
		private void Read(int parameterId, int ecuId, TriggerType triggerType)
		{
			DateTime timestamp = DateTime.Now;
			int sourceAddress = 0;
			object value = null;
			try
			{
				object parameterObject;
				Protocol protocol = GetProtocolForParameter(connectionId, parameterId, out parameterObject);
				sourceAddress = GetSourceAddress(connectionId, ecuId);
				IParameterValue read = Connector.GetReader(connectionId).GetParameterValue(parameterObject, sourceAddress, protocol);
				if (read.ReadStatus == ECMServicesErrorCodes.NoError)
				{
					value = read.ValueAs<object>();
					lock (lastValues)
					{
						lastValues[parameterId] = value;
					}
				}
				int customTriggerId;
				if (triggerType == TriggerType.Custom && !customTriggerManager.Evaluate(ecuId, parameterId, read, out customTriggerId))
				{
					return;
				}
			}
			catch (ECMServicesException ex)
			{
				MessageLog.Instance.WriteMessage("Monitor " + id + ": parameter " + parameterId + " was not read: " + ex.Message, MessageType.Error);
			}
			EventHandler<RawValueUpdatedEventArgs> raw = RawValueUpdated;
			if (raw != null)
			{
				raw(this, new RawValueUpdatedEventArgs(timestamp, connectionId, parameterId, value, this, MonitorReadTiming.Asynchronous, ValueCachingFlags.NoForce, sourceAddress));
			}
			EventHandler<DisplayValueUpdatedEventArgs> display = DisplayValueUpdated;
			if (display != null)
			{
				display(this, new DisplayValueUpdatedEventArgs(parameterId, ecuId, value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture), timestamp));
			}
		}

		/// <summary>A monitored parameter's ECU, sampling rate and trigger.</summary>
		private struct ParameterSetting
		{
			public int ECUId;
			public int SamplingRate;
			public TriggerType TriggerType;
		}

		private void OnParameterChanged(MonitorUpdateType updateType, int parameterId, int ecuId)
		{
			EventHandler<MonitorUpdatedEventArgs> handler = ParameterChanged;
			if (handler != null)
			{
				int sourceAddress = 0;
				try
				{
					sourceAddress = GetSourceAddress(connectionId, ecuId);
				}
				catch (ECMServicesException)
				{
				}
				handler(this, new MonitorUpdatedEventArgs(updateType, parameterId, sourceAddress));
			}
		}
	}
}
