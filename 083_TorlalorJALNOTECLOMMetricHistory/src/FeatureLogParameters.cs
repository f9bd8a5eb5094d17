namespace Torlalor.JALNOTEC.LOMMetricHistory
{
    /// <summary>
    /// One record of the LOM metric log, as formatted text.
    /// </summary>
    public class FeatureLogParameters
    {
        /// <summary>
        /// The occurrence of the record.
        /// </summary>
        public string Occurrence { get; set; }

        /// <summary>
        /// The key-on time at the occurrence.
        /// </summary>
        public string KeyOnTime { get; set; }

        /// <summary>
        /// The ECM real time at the occurrence.
        /// </summary>
        public string ECMRealTime { get; set; }

        /// <summary>
        /// The average LOM of the occurrence.
        /// </summary>
        public string AverageLOM { get; set; }
    }
}
