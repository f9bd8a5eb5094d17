/*
 * Holds an event's id, timestamp and description as plain strings in a struct.
 */
namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer {
    using System;

    internal struct EventInfo {
        public String Id;
        public String TimeStamp;
        public String Description;

        public void Clear() {
            
        }
    }
}
