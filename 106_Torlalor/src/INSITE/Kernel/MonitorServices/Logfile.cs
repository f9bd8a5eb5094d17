using System;
using System.Collections.Generic;

using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.MonitorServices
{
    /// <summary>
    /// An abstract interface for logfile object
    /// </summary>
    abstract class Logfile : DisposableObject
    {
        #region Public Events

        /// <summary>
        /// An event signaled when low disk space is detected
        /// </summary>
        public abstract event EventHandler LowDiskSpace;

        #endregion Public Events

        #region Public Methods

        /// <summary>
        /// Adds a piece of header information to the log file
        /// </summary>
        /// <param name="itemName">Name of the data item</param>
        /// <param name="itemValue">Value of the data item</param>
        public abstract void AddHeaderInfo(string itemName, string itemValue);

        /// <summary>
        /// Add other useful ECU information
        /// </summary>
        public abstract void AddECUInformation(System.Collections.Generic.IDictionary<int, int> ecuInfo);

        /// <summary>
        /// Adds a monitored sample to the log
        /// </summary>
        /// <param name="parameterId">Unique ID of parameter</param>
        /// <param name="value">The value of the sample read</param>
        /// <param name="timestamp">The time when this sample was taken</param>
        /// <param name="sourceAddress">The source of the the sample</param>
        public abstract void AddSample(int ecuId, int parameterId, object value, DateTime timestamp, int sourceAddress);

        /// <summary>
        /// Adds a logging resumed notification to the log
        /// </summary>
        /// <param name="lastPausedTime">The time when logging was last paused</param>
        /// <param name="pauseDuration">The duration that logging was paused</param>
        public abstract void AddLoggingResumedNotification(DateTime lastPausedTime, TimeSpan pauseDuration);

        /// <summary>
        /// Add an event to the log file
        /// </summary>
        /// <param name="eventId">The ID of the event</param>
        /// <param name="timestamp">The time of the event</param>
        /// <param name="description">A description of the event</param>
        public abstract void AddEvent(int eventId, DateTime timestamp, string description);

        /// <summary>
        /// Adds a parameter removed from logging notification to the log
        /// </summary>
        /// <param name="timestamp">The time of the event</param>
        /// <param name="parameterId">The parameter ID that was removed</param>
        /// <param name="sourceAddress">The source address of the event</param>
        public abstract void AddParameterRemovedNotification(DateTime timestamp, int parameterId, int sourceAddress);

        /// <summary>
        /// Saves the log
        /// </summary>
        public abstract void Save();

        /// <summary>
        /// Saves the log to file
        /// </summary>
        /// <param name="outputFileName">The name of the file to save to</param>
        public abstract void SaveTo(string outputFileName);
        #endregion Public Methods

        #region Constructor
        /// <summary>
        /// LogFile Construction
        /// </summary>
        protected Logfile() { }

        /// <summary>
        /// Add Stage Information
        /// </summary>
        public abstract void AddStageInfo(Dictionary<string, Dictionary<string, string>> stageInfoDic);

        /// <summary>
        /// Add PassFail Information
        /// </summary>
        public abstract void AddPassFailInfo(Dictionary<string, string> passFailInfo);

		/// <summary>
		/// Add LoggerStart Date and Time
		/// </summary>
		public abstract void AddLoggerStartTime(string loggerStartTime);

		/// <summary>
		/// The sections of the log, each holding the data not yet written
		/// </summary>
		public abstract IList<LogFileSection> Sections { get; }

		/// <summary>
		/// Adds a logged parameter value to the log
		/// </summary>
		public abstract void LogData(IParameterValueLog data);
		#endregion Constructor
	}
}
