/*
 * Pairs a start and end DateTime as one value-type period; both fields default to
 * DateTime.MinValue.
 */
using System;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
    struct LegacyTimePeriod
    {
        public DateTime StartTime;
        public DateTime EndTime;

        public LegacyTimePeriod(string startTimeStamp, string duration) : this()
        {
        }
    }
}
