/*
 * Declares a COM-visible writer contract: callers set named field values, then log the record,
 * optionally encrypted.
 */
namespace ActivityLogComInterop
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("D52D2B7D-E644-4058-8715-EEAE71CA99AF")]
    internal interface IActivityLogWriter
    {
        void SetFieldValue(Torlalor.INSITE.CNL.ActivityLog.LogFieldNameEnum fieldName, string value);
        void LogRecord(bool encryptMessage = false);
    }
}
