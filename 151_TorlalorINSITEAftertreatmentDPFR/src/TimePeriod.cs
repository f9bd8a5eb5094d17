/*
 * Pairs a start and an end DateTime in a struct; an unset field holds DateTime.MinValue.
 */
namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer {
    using System;
    using Torlalor.INSITE.CNL.Localization;

    internal struct TimePeriod {
        public DateTime StartTime;
        public DateTime EndTime;

        public TimePeriod(String startTimeStamp, String duration, String format) : this() {
        }

    }
}
