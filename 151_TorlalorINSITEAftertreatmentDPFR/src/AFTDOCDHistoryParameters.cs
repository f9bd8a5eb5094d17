/*
 * Stores one read-only history record that pairs an ECM run time with an AFT DOCD calibration
 * value, both fixed at construction.
 */
namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
    public struct AFTDOCDHistoryParameters
    {
        private double ecmRunTime;
        private double aftDocdCalValue;

        public double ECMRunTime
        {
            get { return ecmRunTime; }
        }

        public double AFTDocdCalValue
        {
            get { return aftDocdCalValue; }
        }

        /// <summary>
        /// A default instance leaves both values at zero.
        /// </summary>
        public AFTDOCDHistoryParameters(double ecmRunTime, double aftDocdCalValue)
        {
            this.ecmRunTime = ecmRunTime;
            this.aftDocdCalValue = aftDocdCalValue;
        }
    }
}
