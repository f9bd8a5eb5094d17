/*
 * Groups one sampled parameter reading as strings (id, name, value, timestamp, source, limit flag)
 * with a HasData flag and lists of added and removed parameters.
 */
using System.Collections.Generic;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
    struct SampleData
    {
        public bool HasData;
        public string ParameterId;
        public string ParameterName;
        public string ParameterValue;
        public string TimeStamp;
        public string SourceAddr;
        public string OutOfLimits;
        public List<string> AddedParams;
        public List<string> RemovedParams;

        public void Clear()
        {         
        }
    }
}
