namespace Torlalor.INSITE.DEFDoserSystemHeaterTest
{
    /// <summary>
    /// The values of one heater TIS that the monitor grid shows, as texts.
    /// </summary>
    public class TisParameters
    {
        public int TISId { get; set; }

        /// <summary>
        /// The time (s) of the heater relay's test, as the ECM gives it.
        /// </summary>
        public string Timer { get; set; }

        public string NumberOfAttempts { get; set; }

        public string MaximumRetries { get; set; }

        /// <summary>
        /// The display text of the TIS's last status.
        /// </summary>
        public string Status { get; set; }
    }
}
