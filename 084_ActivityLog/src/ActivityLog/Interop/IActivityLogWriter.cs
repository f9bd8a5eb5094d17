/*
 * Exposes to COM an interface that sets log field values and logs a record.
 */
using Torlalor.INSITE.CNL.ActivityLog;
using System.Runtime.InteropServices;

namespace ActivityLog.Interop
{
    /// <summary>
    /// ComVisible and the fixed Guid give COM clients a stable interface identity.
    /// </summary>
    [ComVisible(true)]
    [Guid("D52D2B7D-E644-4058-8715-EEAE71CA99AF")]
    internal interface IActivityLogWriter
    {
        void SetFieldValue(LogFieldNameEnum logFieldNameEnum, string logFieldValue);

        void LogRecord();
    }
}
