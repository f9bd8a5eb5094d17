using System;

namespace Torlalor.INSITE.AftertreatmentSCDTest
{
    /// <summary>
    /// The monitors of the SCD test: first the data are retrieved while the ECM records, then the
    /// record is stopped.
    /// </summary>
    public enum MonitorId
    {
        RetrieveData = 1,
        StopRecord
    }

    /// <summary>
    /// Where a monitor of the test is.
    /// </summary>
    public enum MonitorStatus
    {
        NotStarted,
        Running,
        Complete
    }

    /// <summary>
    /// One monitor of the test and its status.
    /// </summary>
    public class SCDTestMonitor
    {
        public SCDTestMonitor(MonitorId monitorId, MonitorStatus monitorStatus)
        {
            MonitorID = (int)monitorId;
            MonitorStatus = monitorStatus;
        }

        public int MonitorID { get; private set; }

        public MonitorStatus MonitorStatus { get; private set; }
    }

    /// <summary>
    /// Carries the monitors whose status the logic reports, in the order of the page's progress
    /// bars.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        public MonitorUpdatedEventArgs(params SCDTestMonitor[] monitors)
        {
            Monitors = monitors;
        }

        public SCDTestMonitor[] Monitors { get; private set; }
    }
}
