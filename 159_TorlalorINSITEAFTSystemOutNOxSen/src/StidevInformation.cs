namespace Torlalor.INSITE.AFTSystemOutNOxSensorTest
{
    /// <summary>
    /// The details of the engine the test runs on that the result summary report names: its ECM
    /// code (the Stidev of the report's file name), its serial number and its engine hours, as the
    /// ECM gives them.
    /// </summary>
    public class StidevInformation
    {
        public StidevInformation(string stidev, int slNumber, double? hours)
        {
            this.Stidev = stidev;
            this.SLNumber = slNumber;
            this.Hours = hours;
        }

        /// <summary>
        /// The ECM code.
        /// </summary>
        public string Stidev { get; private set; }

        /// <summary>
        /// The serial number; 0 when the ECM gives none.
        /// </summary>
        public int SLNumber { get; private set; }

        /// <summary>
        /// The engine hours; null when the ECM gives none.
        /// </summary>
        public double? Hours { get; private set; }
    }
}
