using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CILActivityLogLib;

namespace Torlalor.INSITE.CNL.ActivityLog
{
    /// <summary>
    /// Writes activity-log records: the fields are set one by one, then LogRecord hands them to the
    /// activity log as one record ("Field=value" each) and starts the next record empty.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ActivityLogWriter : ActivityLogComInterop.IActivityLogWriter, global::ActivityLog.Interop.IActivityLogWriter
    {
        private readonly ICIActivityLog activityLog;
        private readonly SortedDictionary<LogFieldNameEnum, string> fieldValues = new SortedDictionary<LogFieldNameEnum, string>();

        public ActivityLogWriter()
            : this(new CIActivityLog())
        {
        }

        public ActivityLogWriter(ICIActivityLog activityLog)
        {
            this.activityLog = activityLog;
        }

        public void SetFieldValue(LogFieldNameEnum fieldName, string value)
        {
            fieldValues[fieldName] = value;
        }

        public void LogRecord()
        {
            LogRecord(false);
        }

        /// <exception cref="InvalidOperationException">No field has been set since the last record.</exception>
        public void LogRecord(bool encryptMessage)
        {
            if (fieldValues.Count == 0)
            {
                throw new InvalidOperationException("No field of the activity-log record has been set.");
            }
            activityLog.LogRecord(fieldValues.Select(field => (object)(field.Key + "=" + field.Value)).ToArray(), encryptMessage);
            fieldValues.Clear();
        }
    }
}
