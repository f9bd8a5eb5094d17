using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.Kernel.DataServicesPreGTIS45;
using Torlalor.INSITE.Kernel.MonitorServicesPreGTIS45.LogFiles;
using MonitorUpdatedEventArgs = Torlalor.INSITE.Kernel.MonitorServices.MonitorUpdatedEventArgs;

namespace Torlalor.INSITE.Kernel.MonitorServicesPreGTIS45
{
	/// <summary>
	/// This attribute exposes ILoggerEvents as the COM source interface, so COM clients receive
	/// this class's events through that interface.
	/// </summary>
	[ComSourceInterfaces( typeof( ILoggerEvents ) )]
	class Logger : ILogger
	{
		/// <summary>
		/// Used as the source-file tag for messages from this class.
		/// </summary>
		private static readonly string sourceFileName = "Logger.cs";

		#region Event handlers
		#region public events
		/// <summary>
		/// Raised when free disk space runs low
		/// </summary>
		public event EventHandler LowDiskSpace
		{
			add { m_lowDiskSpace += value; }
			remove { m_lowDiskSpace -= value; }
		}
		#endregion
		#endregion
		#region member variables
		/// <summary>
		/// The monitor whose values are logged.
		/// </summary>
		Monitor m_monitor;

		/// <summary>
		/// Tracks whether we are actively logging or not
		/// </summary>
		private bool m_running = false;

		/// <summary>
		/// New file name for logging
		/// </summary>
		private string m_fileName = null;

		/// <summary>
		/// name/value pairs of extra info for insert into the logfile
		/// </summary>
		private Dictionary<string,string> m_headerItems;

		/// <summary>
		/// List of charged ECUs last time we checked.  Used to determine if any ECUs were added since last time we
		/// checked.
		/// </summary>
		private Dictionary<int, DateTime> m_chargedECUs;

		/// <summary>
		/// Track when we started pausing monitoring
		/// </summary>
		private DateTime m_pauseStartTime = DateTime.MinValue;

		/// <summary>
		/// Last time we resumed monitoring
		/// </summary>
		private DateTime m_resumeTime = DateTime.Now;

		/// <summary>
		/// Track all periods we stopped monitoring
		/// </summary>
		private Dictionary<DateTime, TimeSpan> m_pauseDurations;

		/// <summary>
		/// Logfile being updated
		/// </summary>
		private Logfile m_logfile;

		/// <summary>
		/// The value is in seconds.
		/// </summary>
		private int m_autoWriteFrequency = 10;		// Default to saving logfile every 10 seconds

		/// <summary>
		/// Worker thread that monitors the parameters and writes to the logfile
		/// </summary>
		private Thread m_thread = null;
		/// <summary>
		/// Set to stop the worker thread.
		/// </summary>
		private ManualResetEvent m_threadStopEvent;

		/// <summary>
		/// Guards the logfile, which the monitor's reads, the worker thread and the callers write.
		/// </summary>
		private readonly object m_logLock = new object();

		#region Server Side Logging variables
		/// <summary>
		/// Flag for server side logging
		/// </summary>
		bool m_serverSideLogging;

		/// <summary>
		/// Directory for server side log files
		/// </summary>
		private string m_ServerLogDirectory;

		#endregion

		/// <summary>
		/// Handlers for the low disk space event
		/// </summary>
		private EventHandler m_lowDiskSpace;

        #endregion
        #region constructors

        /// <summary>
        /// Constructor sets monitor to monitor as all things in logfiles are pulled from monitor
        /// </summary>
        /// <param name="monitor">Monitor to retrive logfile information from</param>
        public Logger(Monitor monitor)
		{
			m_monitor = monitor;
			m_headerItems = new Dictionary<string, string>();
			m_chargedECUs = new Dictionary<int, DateTime>();
			m_monitor.RawValueUpdated += monitorPlugin_RawValueUpdated;
			m_monitor.ParameterChanged += monitor_ParameterChanged;
			m_monitor.SetupCompleted += monitor_SetupCompleted;
		}
		#endregion
        #region public methods (interface)

		/// <summary>
		/// method to Add Event Description
		/// </summary>
		/// <param name="eventId">eventId</param>
		/// <param name="description">event Description</param>
		public void AddEventDescription( int eventId, string description )
		{
			lock (m_logLock)
			{
				if (m_running)
				{
					m_logfile.AddEvent(eventId, DateTime.Now, description);
				}
			}
		}

		/// <summary>
		/// method to Add Event Marker
		/// </summary>
		/// <param name="eventId">eventId</param>
		public void AddEventMarker( int eventId )
		{
			AddEventDescription(eventId, string.Empty);
		}

		/// <summary>
		/// Boolean to track if logging is active or not
		/// </summary>
		public bool IsActive
		{
			get
			{
				return m_running;
			}
		}

		/// <summary>
		/// Location of the logfile
		/// </summary>
		public string LogFilePath
		{
			get
			{
				return m_fileName;
			}
			set
			{
				m_fileName = value;
			}
		}

		/// <summary>
		/// Sets how often the logfile is updated
		/// </summary>
		public int AutoWriteFrequency
		{
			get
			{
				return m_autoWriteFrequency;
			}
			set
			{
				m_autoWriteFrequency = value;
			}
		}

		/// <summary>
		/// Adds a name/value pair to the logfile that is written on startup.
		/// </summary>
		/// <param name="itemName"></param>
		/// <param name="itemValue"></param>
		public void SetHeaderItem(string itemName,
						string itemValue)
		{
			m_headerItems[itemName] = itemValue;
		}

		/// <summary>
		/// Adds name/value pairs to the logfile that is written on startup.
		/// </summary>
		/// <param name="headerItems"></param>
		public void SetHeaderItems(IDictionary<string, string> headerItems)
		{
			foreach (KeyValuePair<string, string> headerItem in headerItems)
			{
				SetHeaderItem(headerItem.Key, headerItem.Value);
			}
		}

		/// <summary>
		/// Makes the logger start updating a logfile
		/// </summary>
		public void StartLogging()
		{
			if (m_running)
			{
				return;
			}
			m_logfile = new XmlLogfile(m_fileName);
			m_logfile.LowDiskSpace += (sender, e) => m_lowDiskSpace?.Invoke(this, e);
			foreach (KeyValuePair<string, string> headerItem in m_headerItems)
			{
				m_logfile.AddHeaderInfo(headerItem.Key, headerItem.Value);
			}
			m_chargedECUs.Clear();
			m_pauseDurations = new Dictionary<DateTime, TimeSpan>();
			m_pauseStartTime = DateTime.MinValue;
			lock (m_logLock)
			{
				m_running = true;
				m_resumeTime = DateTime.Now;
				if (m_monitor.IsActive)
				{
					AddChargedECUInformation();
				}
			}
			m_threadStopEvent = new ManualResetEvent(false);
			m_thread = new Thread(PreGtis45LoggerThread) { IsBackground = true, Name = "MonitorServicesPreGTIS45.LoggerThread" };
			m_thread.Start();
		}

		/// <summary>
		/// Makes the logger stop updating a logfile
		/// </summary>
		public void StopLogging()
		{
			lock (m_logLock)
			{
				if (!m_running)
				{
					return;
				}
				m_running = false;
			}
			StopLoggingThread();
			m_logfile.Save();
		}

		/// <summary>
		/// Stops logging, saves logfile then start logging again - effectively like pressing
		/// the save button and then start button, if clearCachedData is true, we clear the logs from memory,
		/// so that going forward, only the parameters AFTER the save will be stored in the log file.  Past
		/// parameter values the logger had cached in memory will be lost.
		/// </summary>
		/// <param name="clearCachedData"></param>
		public void SaveLogFile(bool clearCachedData) 
		{
			if (m_running)
			{
				StopLogging();
				StartLogging();
			}
		}
		#endregion
        #region private methods

		/// <summary>
		/// Callback used when a new ECU setup is completed
		/// </summary>
		private void monitor_SetupCompleted(object sender, System.EventArgs e)
		{
			lock (m_logLock)
			{
				if (m_running)
				{
					AddChargedECUInformation();
				}
			}
		}

		/// <summary>
		/// Called when the raw value for a parameter is updated.
		/// </summary>
		private void monitorPlugin_RawValueUpdated(object sender, RawValueUpdatedEventArgs e)
		{
			lock (m_logLock)
			{
				if (m_running)
				{
					m_logfile.AddSample(0, e.ParameterID, e.Value, e.Timestamp, e.SourceAddress);
				}
			}
		}

		/// <summary>
		/// Utility function to add CommonRail value as Raw value to the logfile samples.
		/// </summary>
		private void AddCommonRailParameter(int connectionId, int ecuId, DateTime timestamp)
		{
		}

		/// <summary>
		/// Called when parameters are added or delted from the monitor.
		/// </summary>
		private void monitor_ParameterChanged(object sender, MonitorUpdatedEventArgs e)
		{
			lock (m_logLock)
			{
				if (m_running && e.UpdateType == MonitorUpdateType.ParameterRemoved)
				{
					m_logfile.AddParameterRemovedNotification(DateTime.Now, e.ParameterId, e.SourceAddress);
				}
			}
		}

		/// <summary>
		/// background thread for updating logfiles
		/// </summary>
		/// <remarks>
		/// Every AutoWriteFrequency seconds (never when it is 0) until logging stops: a pause of
		/// monitoring is noted in the logfile once monitoring has resumed, with the time it was
		/// first seen paused and its duration, and the ECUs charged since the last check are added.
		/// </remarks>
		private void PreGtis45LoggerThread()
		{
			while (!m_threadStopEvent.WaitOne(m_autoWriteFrequency > 0 ? m_autoWriteFrequency * 1000 : Timeout.Infinite))
			{
				lock (m_logLock)
				{
					if (!m_monitor.IsActive)
					{
						if (m_pauseStartTime == DateTime.MinValue)
						{
							m_pauseStartTime = DateTime.Now;
						}
						continue;
					}
					if (m_pauseStartTime != DateTime.MinValue)
					{
						m_resumeTime = DateTime.Now;
						TimeSpan pauseDuration = m_resumeTime - m_pauseStartTime;
						m_pauseDurations[m_pauseStartTime] = pauseDuration;
						m_logfile.AddLoggingResumedNotification(m_pauseStartTime, pauseDuration);
						m_pauseStartTime = DateTime.MinValue;
					}
					AddChargedECUInformation();
				}
			}
		}

		/// <summary>
		/// This method adds the charge ecu infomation to the logfile
		/// </summary>
		private void AddChargedECUInformation()
		{
			IDictionary<int, int> ecus = m_monitor.GetECUs();
			Dictionary<int, int> added = new Dictionary<int, int>();
			foreach (KeyValuePair<int, int> ecu in ecus)
			{
				if (!m_chargedECUs.ContainsKey(ecu.Key))
				{
					m_chargedECUs.Add(ecu.Key, DateTime.Now);
					added.Add(ecu.Key, ecu.Value);
				}
			}
			if (added.Count > 0)
			{
				m_logfile.AddECUInformation(added);
			}
		}

		/// <summary>
		/// Called to stop the logging thread
		/// </summary>
		private void StopLoggingThread()
		{
			m_threadStopEvent.Set();
			m_thread.Join();
			m_thread = null;
			m_threadStopEvent.Close();
		}
		#endregion

		public bool IsFAT
		{
			// Write-only, and the value is discarded.
			set
			{
			}
		}

		public Dictionary<int, List<double>> MatlabInputArray
		{
			// Returns null rather than an empty dictionary, so callers must check for null.
			get
			{
				return null;
			}
			// The assigned dictionary is not stored, so the getter still returns null afterwards.
			set
			{
			}
		}

		public List<ParameterStruct> NoxStabilityMatlabArray
		{
			// Returns null rather than an empty list, so callers must check for null before
			// enumerating.
			get
			{
				return null;
			}
		}

		/// <summary>
		/// The dictionary is not stored, so nothing from it reaches the logfile.
		/// </summary>
		public void SetupPassFailInfo(Dictionary<string, string> passFailInfo)
		{
		}

		/// <summary>
		/// The nested stage dictionaries are not stored, so passing null or an empty dictionary
		/// makes no difference.
		/// </summary>
		public void SetupStageInfo(Dictionary<string, Dictionary<string, string>> stageItems)
		{
		}

		public bool IsEHAT
		{
			// Write-only, and the value is discarded, as with IsFAT.
			set
			{
			}
		}
	}
}
