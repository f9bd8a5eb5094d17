namespace Torlalor.INSITE.CNL.ActivityLog
{
    /// <summary>
    /// The fields of an activity-log record, set one by one with IActivityLogWriter.SetFieldValue
    /// before the record is logged.
    /// </summary>
    public enum LogFieldNameEnum
    {
        UserName,
        ToolInstance,
        Activity,
        EngineSerialNumber,
        Details
    }
}
