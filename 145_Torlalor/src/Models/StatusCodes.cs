namespace Models
{
    /// <summary>
    /// The status code the calibration service puts in each answer, and where a calibration
    /// location was found.
    /// </summary>
    internal static class StatusCodes
    {
        public const string Success = "200";

        internal enum CalibrationContext
        {
            None,
            Download
        }
    }
}
