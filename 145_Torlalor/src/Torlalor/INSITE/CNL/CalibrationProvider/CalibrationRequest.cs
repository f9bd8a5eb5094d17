namespace Torlalor.INSITE.CNL.CalibrationProvider
{
    /// <summary>
    /// The client credentials with which the tool asks the calibration service.
    /// </summary>
    internal class CalibrationRequest
    {
        public string ClientId { get; set; }

        public string ClientSecret { get; set; }
    }
}
