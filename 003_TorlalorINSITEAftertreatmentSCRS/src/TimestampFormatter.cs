namespace Torlalor.INSITE.AftertreatmentSCRSystemTest
{
    /// <summary>
    /// The form of the log's time stamps: HH:MM:SS:sss.
    /// </summary>
    internal static class TimestampFormatter
    {
        /// <summary>
        /// Separates hours, minutes, seconds and milliseconds.
        /// </summary>
        public const string TimeDelimiter = TestConstants.Colon;
    }
}
