using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.MessageLogger;
using System.Linq;
using Torlalor.INSITE.Kernel.EvaluatorServices;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.MonitorServices.LogFiles;


namespace Torlalor.INSITE.Kernel.MonitorServices
{
	[System.Runtime.InteropServices.ComSourceInterfaces(typeof(ILoggerEvents))]
	internal partial class Logger : ILogger
	{
        /// <summary>
        /// Index to get the column name from the column information dictionary.
        /// </summary>
        private static readonly string ColumnNameKey = "n";
        // non-parameter section item, true if this entry indicates logging was turned on via a monitor (versus SimMode).
        private Monitor m_Monitor;
        private bool m_monitorIndicatedLogging;

        private string m_filterString = null;

        // Dictionary of key/value pairs in the header
        private Dictionary<string, string> m_headerItems;

        private Dictionary<int, DateTime> m_eventInformation;
        
		/// <summary>
        /// Time stamps for the first and last parameter values logged. Used for counting the Matlab arrays.
        /// </summary>
        private DateTime m_firstTimestamp, m_lastTimestamp;
        private Dictionary<DateTime, TimeSpan> m_timestampDeltaCache;

        private Logfile m_logfile = null;
        private int m_autoWriteFrequency;
        private Thread newFileThread = null;
        private ManualResetEvent newFileEvent = new ManualResetEvent(false);
        private bool newFileDue = false;
        private string m_logFilePath;
        
        /// <summary>
        /// Occurs when we run low on disk space.
        /// </summary>
        public event EventHandler LowDiskSpace;

        /// <summary>
        /// Stage information.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> m_stageItems;
        /// <summary>
        /// PassFail information.
        /// </summary>
        private Dictionary<string, string> m_passFailInfo;
        /// <summary>
        /// Local copy of the current test results list.
        /// </summary>
        private Dictionary<string, string> m_currentTestResults;
        // Indicates if the logger object should log Matlab Arrays.
        private bool logematlab;
        private Dictionary<int, List<double>> matlabTimestamp;
        private bool logNoxStabilityMatlab;

        private List<ParameterStruct> noxStabilityMatlab;

        // Store all parameter ID that needed for the matlab function.
        // If matlab damage need parameter x, it will add x to the dictionary, otherwise add 0.
        private Dictionary<int, double> parameterIdForMatlab;

        private static Logger instance;

        /// <summary>
        /// Instantiates a new Logger object.
        /// </summary>
        /// <param name="monitor">The monitor to connect events to.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", MessageId = "Torlalor.JALNOTEC.Kernel.MonitorServices.Logfile.#ctor(System.String)", Justification = "Base class handles disposal.")]
        public Logger(Monitor monitor)
        {
            m_Monitor = monitor;
            m_monitorIndicatedLogging = false;

            m_headerItems = new Dictionary<string, string>();

            m_eventInformation = new Dictionary<int, DateTime>();
            m_firstTimestamp = DateTime.MinValue;
            m_lastTimestamp = DateTime.MinValue;
            m_timestampDeltaCache = new Dictionary<DateTime, TimeSpan>();

            m_monitorIndicatedLogging = false;

            m_autoWriteFrequency = 0;
            m_logfile = new XmlLogfile(m_logFilePath);

            m_Monitor.WarmStartOccurred += new EventHandler(m_Monitor_WarmStartOccurred);
            m_Monitor.RawValueUpdated += new EventHandler<RawValueUpdatedEventArgs>(m_Monitor_RawValueUpdated);
            
            m_stageItems = new Dictionary<string, Dictionary<string, string>>();
            m_passFailInfo = new Dictionary<string, string>();
            m_currentTestResults = new Dictionary<string, string>();

            matlabTimestamp = new Dictionary<int, List<double>>();
            logematlab = false;
            logNoxStabilityMatlab = false;
            noxStabilityMatlab = new List<ParameterStruct>();
            
            parameterIdForMatlab = new Dictionary<int, double>();
        }

        /// <summary>
        /// Registers an event with the logger.
        /// </summary>
        /// <param name="eventId">The ID of the event.</param>
        /// <param name="description">An event description.</param>
        public void AddEventDescription(int eventId, string description)
        {
            if (m_Monitor != null)
            {
                // Only the first registration of an ID keeps its timestamp; repeats are ignored.
                if (!m_eventInformation.ContainsKey(eventId))
                {
                    DateTime timestamp = m_Monitor.GetTimestamp();
                    m_eventInformation.Add(eventId, timestamp);
                }
            }
        }

        /// <summary>
        /// Write an event marker to the logging file.
        /// </summary>
        /// <param name="eventId">The ID of the new event.</param>
        public void AddEventMarker(int eventId)
        {
            if (m_Monitor != null)
            {
                AddEventDescription(eventId, string.Empty);

                int column;
                // The value is pushed to the update handler only if the monitor accepts the logged
                // item.
                if (m_Monitor.AddLoggedItem(m_Monitor.ECUParameters.Databases(1),
                                            eventId, this, 255, out column))
                {
                    SimpleParameterValue value = new SimpleParameterValue(eventId.ToString());
                    m_Monitor_RawValueUpdated(this,
                                              new RawValueUpdatedEventArgs(m_Monitor.GetTimestamp(), 
                                                                           1,
                                                                           eventId,
                                                                           value,
                                                                           this,
                                                                           MonitorReadTiming.Asynchronous,
                                                                           ValueCachingFlags.NoForce,
                                                                           255));
                }
            }
        }

        /// <summary>
        /// Indicates if tracing is currently active.
        /// </summary>
        public bool IsActive
        {
            get { return true; }
        }

        /// <summary>
        /// Gets or sets the full path and file name to write the log file to.
        /// </summary>
        public string LogFilePath
        {
            set
            {
                m_logFilePath = value;
            }
            get
            {
                return m_logFilePath;
            }
        }

        /// <summary>
        /// Write a Fault Analzer Tool log file
        /// </summary>
        public bool IsFAT
        {
            set
            {
            }
        }

        /// <summary>
        /// Write a Engine Health Analzer Tool log file
        /// </summary>
        public bool IsEHAT
        {
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the seconds between automatic writes of the log file.
        /// </summary>
        /// <remarks>Setting to 0 disables automatic writes.</remarks>
        public int AutoWriteFrequency
        {
            set
            {
                m_autoWriteFrequency = value;

                // start up the file writer thread:
                newFileThread = new Thread(new ThreadStart(WriteLogFileThread));
                // Fixes the thread culture to en-US, so any number or date formatting done on this
                // thread does not depend on the machine's regional settings.
                newFileThread.CurrentCulture = new System.Globalization.CultureInfo("en-US", false);
                // As a background thread it does not keep the process alive when the application
                // exits.
                newFileThread.IsBackground = true;
                newFileThread.Name = "MonitorServices.LoggingThread";
                newFileThread.Start();
            }
            get
            {
                return m_autoWriteFrequency;
            }
        }

        /// <summary>
        /// Get the Matlab array
        /// </summary>
        public Dictionary<int, List<double>> MatlabInputArray
        {
            get
            {
                return matlabTimestamp;
            }
            set
            {
                logematlab = true;
                // Only the keys of the assigned dictionary are kept, each with the value 0.0, and
                // they are used as the set of parameters to track; the lists in the assigned value
                // are not stored. A null value leaves the set empty, but logging still turns on.
                parameterIdForMatlab = value == null ? new Dictionary<int, double>() : value.ToDictionary(item => item.Key, item => 0.0);
            }
        }

        /// <summary>
        /// Get the Matlab array
        /// </summary>
        public List<ParameterStruct> NoxStabilityMatlabArray
        {
            get
            {
                return noxStabilityMatlab;
            }
        }

        #region Header-modifying methods

        /// <summary>
        /// Add an item to the log file's header.
        /// </summary>
        /// <param name="itemName">Item name</param>
        /// <param name="itemValue">Item value</param>
        public void SetHeaderItem(string itemName, string itemValue)
        {
            if (String.IsNullOrEmpty(itemName))
            {
                // An empty name is also rejected, but with ArgumentNullException.
                throw new ArgumentNullException("itemName");
            }

            // An existing name is overwritten, so the last value set wins.
            if (m_headerItems.ContainsKey(itemName))
            {
                m_headerItems[itemName] = itemValue;
            }
            else
            {
                m_headerItems.Add(itemName, itemValue);
            }
        }

        /// <summary>
        /// Add a list of items to the log file's header.
        /// </summary>
        /// <param name="headerItems">Items to add. Keys represent the name and the Values represent their associated value.</param>
        public void SetHeaderItems(IDictionary<string, string> headerItems)
        {
            foreach (KeyValuePair<string, string> keyValue in headerItems)
            {
                SetHeaderItem(keyValue.Key, keyValue.Value);
            }
        }
        #endregion

        #region Start/Stop/Save
        /// <summary>
        /// Start logging parameter information from the vehicle interface.
        /// </summary>
        public void StartLogging()
        {
            //call SetActiveLogFileName to reset m_logFilePath
            m_Monitor.SetActiveLogFileName();

            // Removes any file left at the active path so this session's appends begin from an
            // empty file.
            if (File.Exists(m_logFilePath))
                File.Delete(m_logFilePath);
        }

        /// <summary>
        /// Stop logging parameters from the vehicle interface.
        /// </summary>
        public void StopLogging()
        {
            foreach (KeyValuePair<string, string> headerItem in m_headerItems)
            {
                m_logfile.AddHeaderInfo(headerItem.Key, headerItem.Value);
            }
            m_logfile.AddStageInfo(m_stageItems);
            m_logfile.AddPassFailInfo(m_passFailInfo);
            foreach (KeyValuePair<int, DateTime> eventInformation in m_eventInformation)
            {
                m_logfile.AddEvent(eventInformation.Key, eventInformation.Value, string.Empty);
            }
            m_eventInformation.Clear();
            newFileEvent.Set();
            SaveLogFile(true);
        }

        /// <summary>
        /// Saves the current data to a log file.
        /// </summary>
        /// <param name="clearCachedData">Indicates if the cache should be cleared after writing the data.</param>
        public void SaveLogFile(bool clearCachedData)
        {
            // Write everything out to the file if there is anything to write.
            foreach (LogFileSection section in m_logfile.Sections)
            {
                if (section.Data.Count > 0)
                {
                    // Write a log file.
                    using (StreamWriter file = new StreamWriter(m_logFilePath, true))
                    {
                        logFileWriter(section, clearCachedData, file);
                    }

                    if (clearCachedData)
                    {
                        section.RemoveData();
                    }
                }
            }

            //for each object offer up an event so that any outstanding activity on that object
            //can be finished.
            m_Monitor.LoggingHasEnded();
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Indicates when Powerline logging should be turned off if it isn't used
        /// </summary>
        /// <param name="sender">Event source.</param>
        /// <param name="e">Event arguments.</param>
        private void m_Monitor_WarmStartOccurred(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the event the monitor raises when a new parameter's value has been updated.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Parameter event information.</param>
        /// <remarks>
        /// A metadata service is required to provide default values and subjects to be monitored.
        /// If no metadata service is loaded this method aborts without recording any values.
        /// </remarks>
        private void m_Monitor_RawValueUpdated(object sender, RawValueUpdatedEventArgs e)
        {
            if (m_Monitor == null)
            {
                return;
            }

            // Parameter ID 0 is treated as a reset and is never recorded.
            if (e.ParameterID == 0) // This is a reset; don't log it
            {
                return;
            }

            m_logfile.AddSample(0, e.ParameterID, e.Value, e.Timestamp, e.SourceAddress);
            UpdateMatlabInputArray(e.ConnectionID, e.ParameterID, e.Timestamp, e.Parameter, e.Value);
        }
        private void UpdateMatlabInputArray(int connectionID, int parameterId, DateTime timestamp, IParameter parameter, object value)
        {
            // Nothing is recorded while the engine is not running.
            if (!m_Monitor.IsEngineRunning())
                return;
            // in firmware 7.1 and above, redundant data will be sent in SPN registers.
            // beta blocker data - using SPN registers ALWAYS, to protect against this circumstance:
            int j = 0;

            IECMDatabaseReadOnly database = (IECMDatabaseReadOnly)m_Monitor.ECMDatabaseView;

            IDefaultCommunicationAddressCache defaultAddressCache = m_Monitor.GetDefaultCommAddressCache(database);
            int spnNumber = 0;
            IParameterValueAccess pval = (IParameterValueAccess)database.GetECMParameterValueAccess(parameterId, connectionID);
            int sa = defaultAddressCache.GetDefaultCommAddress(pval);
            int DataLinkNum = -1;
            if (pval != null)
            {
                IDataLink dataLink = database.ECMDatabase.DefaultProtocol.GetDataLinkFromCommAddress(sa);
                if (dataLink != null)
                    DataLinkNum = dataLink.DatastreamStartAddress;
                else DataLinkNum = 0;
            }
            bool SPNFound = false;
            // The && operator binds tighter than ||, so this is (database present, tick enabled
            // and category "Engine" or "1. Tick") OR (data link 8, tick enabled and name not
            // VALVE_DISABLED_ALARM_TXT_REG). The second branch reads database properties without
            // checking database for null.
            if (database != null && database.GetProperty(parameterId, "TickEnabled") == true.ToString() &&
                (database.GetProperty(parameterId, "CategoryName") == "Engine" || database.GetProperty(parameterId, "CategoryName") == "1. Tick") ||
                (DataLinkNum == 8 &&
                database.GetProperty(parameterId, "TickEnabled") == true.ToString() && database.GetProperty(parameterId, "Name") != "VALVE_DISABLED_ALARM_TXT_REG"))
            {
                DateTime firstSPNTimestamp = DateTime.MinValue;
                bool skipFirst = true;
                // Parameter IDs 32576, 476 and 32578 never use the redundant-ID search below, and
                // the matching check further down also keeps them out of the log.
                if (parameterId != 32576 && parameterId != 476 && parameterId != 32578)
                { // Add these parameter ID for Evap need.
                    SPNFound = true;
                    // Walks the redundant IDs by index j until GetRedundantParameterID returns -1.
                    // The do/while(false) wrapper lets break and continue leave only the inner
                    // block, so j still advances afterwards.
                    while (true)
                    {
                        int spn = 0;
                        do
                        {
                            spn = defaultAddressCache.GetRedundantParameterID(connectionID, parameterId, j);
                            IParameterValueAccess access = null;
                            if (spn == -1) break;
                            access = (IParameterValueAccess)database.GetECMParameterValueAccess(spn, connectionID);
                            int sourceAddress = defaultAddressCache.GetDefaultCommAddress((IEvaluatorParameterValueAccess)access);

                            IParameterValue spnValue =  ECMStorageDatabaseHelper.GetParameterValueByTimestamp(m_Monitor.ECMStorageDatabase, access, timestamp).Value;
                            if (spnValue != ParameterValue.Empty)
                            {
                                // The first non-empty redundant value only records a reference
                                // timestamp; later values must be strictly newer than it to be
                                // used.
                                if (skipFirst)
                                { // discard the temporary first value
                                    firstSPNTimestamp = spnValue.TimeStamp;
                                    skipFirst = false;
                                    continue;
                                }

                                if (firstSPNTimestamp >= spnValue.TimeStamp)
                                    continue;

                                // Save spn number for input files
                                int tempSPN = database.ECMDatabase.GetECMParameterId(spn);
                                parameter = database.GetECMParameter(tempSPN);
                                value = spnValue.Value;
                                timestamp = spnValue.TimeStamp;

                                // Despite the note, this break leaves only the do/while(false)
                                // block; the outer while keeps looping with the next j, so a later
                                // matching value overwrites parameter, value and timestamp.
                                break; // exit the while loop containing the 2 inner ifs
                            }
                        } while (false);
                        if (spn == -1)
                            break;
                        j++;
                    } // end of while loop
                }
            }

            // Values found through redundant IDs skip this block, so they are not written to the
            // log file or to the Matlab arrays.
            if (SPNFound == false)
            {
                value = ((IParameterValue)value).Value;
                int j1 = defaultAddressCache.GetDefaultCommAddress((IEvaluatorParameterValueAccess)pval);
                int DataLinkNum1 = -1;
                if (pval != null)
                {
                    IDataLink dataLink = database.ECMDatabase.DefaultProtocol.GetDataLinkFromCommAddress(j1);
                    if (dataLink != null)
                        DataLinkNum1 = dataLink.DatastreamStartAddress;
                    else DataLinkNum1 = 0;
                }
                if (database != null && database.GetProperty(parameterId, "TickEnabled") == true.ToString() &&
                    (database.GetProperty(parameterId, "CategoryName") == "Engine" || database.GetProperty(parameterId, "CategoryName") == "1. Tick") ||
                    (DataLinkNum1 == 8 &&
                    database.GetProperty(parameterId, "TickEnabled") == true.ToString() && database.GetProperty(parameterId, "Name") != "VALVE_DISABLED_ALARM_TXT_REG"))
                {
                    if (parameterId != 32576 && parameterId != 476 && parameterId != 32578) // Add these parameter ID for Evap need.
                    {
                        IParameterValueLog parameterValueElem;
                        try
                        {
                            parameterValueElem = CreateParameterValueLogElement(parameterId, parameter, value, timestamp, connectionID);
                            // Avoid recording param values that the monitor versions of the 
                            // BGTask functions have already logged.
                            if (!timestamp.Equals(DateTime.MinValue))
                            {
                                m_logfile.LogData(parameterValueElem);
                                // Double.Parse uses the culture of the calling thread, and a value
                                // that cannot be parsed throws FormatException, which neither
                                // catch below handles.
                                AddDataToMatlabLogArray(connectionID, parameterId, timestamp, Double.Parse(((IParameterValue)value).Value));
                            }
                        }
                        catch (InvalidOperationException)
                        {
                            // Do Nothing - This is to allow two SPNs with the same ID to pass
                        }
                        catch (NullReferenceException) //dtc 16xx with no value cause this
                        {
                            if (parameter != null)
                            {
                                m_Monitor.RaiseApplicationMessage(timestamp, MessageType.WRN, QualifyMessage("Invalid data for parameter '" + parameter.Name + "' location SPN: " + parameterId));
                            }
                            else
                            {
                                m_Monitor.RaiseApplicationMessage(timestamp, MessageType.WRN, QualifyMessage("Invalid data for parameter '" + parameterId + "'"));
                            }
                        }

                    }
                }
            }

            // Runs for every update that passes the engine-running check, whether or not it was
            // logged above.
            LogDataToNoxStabilityFile(connectionID, timestamp, MyConvert.ToDouble(value));
        }
        private void AddDataToMatlabLogArray(int connectionID, int parameterId, DateTime timestamp, double value)
        {
            if (logematlab == true)
            {
                // Only parameters whose keys were passed to MatlabInputArray are tracked; all
                // others are ignored here.
                if (parameterIdForMatlab.ContainsKey(parameterId))
                {
                    if (matlabTimestamp.ContainsKey(parameterId) == true)
                    {
                        if (matlabTimestamp[parameterId].Count != 0)
                        {
                            // Drops the oldest entry before the new one is added, so each
                            // parameter's list stays a short rolling window.
                            matlabTimestamp[parameterId].RemoveAt(0);
                        }
                    }
                    else
                    {
                        matlabTimestamp.Add(parameterId, new List<double>());
                    }

                    // The first value for a parameter is added twice, so a new list starts with
                    // two entries; e.g. a first value 5.0 gives [5.0, 5.0], and a later value 7.0
                    // gives [5.0, 7.0].
                    if (matlabTimestamp[parameterId].Count == 0)
                    {
                        matlabTimestamp[parameterId].Add(value);
                    }

                    matlabTimestamp[parameterId].Add(value);
                }
            }
            else
            {
                // With Matlab logging off, any collected arrays are emptied on the next logged
                // value.
                if (matlabTimestamp.Count != 0)
                {
                    matlabTimestamp.Clear();
                }
            }

        }
        private void LogDataToNoxStabilityFile(int connectionID, DateTime timestamp, double value)
        {


        }

        private string FormatTimespan(DateTime dt)
        {
            return String.Empty;
        }
        #endregion

        #region Logfile Saving
        private void m_Monitor_StartMonitorSessionCompleted(object sender, MonitorUpdatedEventArgs e)
        {
            if (m_monitorIndicatedLogging)
            {
                StartLogging();
            }
        }
        

            /// <summary>
            /// Processes the new file semaphore.
            /// </summary>
        private void WriteLogFileThread()
        {
            int maxInactivityTicks;
            if (m_autoWriteFrequency != 0)
            {
                // With a non-zero frequency the countdown is 4000 divided by it, e.g. a frequency
                // of 10 gives 400 ticks; integer division gives 0 for any frequency above 4000,
                // and a negative frequency gives a negative count that the loop below never brings
                // back to zero.
                maxInactivityTicks = (4000 / m_autoWriteFrequency);
            }
            else
            {
                // Fallback countdown for a zero frequency; the branch above never divides by zero,
                // and no automatic write happens in this case because of the frequency check in
                // the loop.
                maxInactivityTicks = 400; // otherwise we would have 0
            }
            int inactivityTicks = maxInactivityTicks;

            // Polls the stop event without blocking, so the thread runs until newFileEvent is set;
            // each pass sleeps 10 ms, so one tick is roughly 10 ms plus the work done in the pass.
            while (newFileEvent.WaitOne(0, false) == false)
            {
                Thread.Sleep(10);
                // A pending newFileDue restarts the countdown and is cleared here, so each request
                // postpones the next automatic write by a full period.
                if (newFileDue == true)
                {
                    inactivityTicks = maxInactivityTicks;
                    newFileDue = false;
                }
                else if (m_autoWriteFrequency != 0 && inactivityTicks == 0)
                {
                    // An automatic write happens only when the frequency is non-zero and the
                    // countdown has reached exactly zero; afterwards the countdown is reloaded.
                    LogNewFile();
                    inactivityTicks = maxInactivityTicks;
                }
                else
                {
                    inactivityTicks--;
                }
            }
        }

        /// <summary>
        /// Post an event in the message queue indicateing it is timee to write out the log file.
        /// </summary>
        private void LogNewFile()
        {
            SaveLogFile(true);
        }

        /// <summary>
        /// Save stage information.
        /// </summary>
        /// <param name="stageItems"></param>
        public void SetupStageInfo(Dictionary<string, Dictionary<string, string>> stageItems)
        {
            m_stageItems = stageItems;
        }
        private void ClearOldTestResults()
        {

        }
        /// <summary>
        /// Save Pass/Fail information.
        /// </summary>
        /// <param name="passFailInfo"></param>
        public void SetupPassFailInfo(Dictionary<string, string> passFailInfo)
        {
            m_passFailInfo = passFailInfo;
        }
        private void ClearOldPassFailResults()
        {

        }

        private void AddPassFailResult()
        {

        }
        #endregion

    }
}
