/*
 * Carries a TestStatus as an event payload; the settable Status property lets a handler replace it
 * after construction.
 */
namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer {
    using System;

    public class TestStatusUpdatedEventArgs : EventArgs {
        private TestStatus status;

        public TestStatus Status {
            get { return status; }
            set { status = value; }
        }

        public TestStatusUpdatedEventArgs(TestStatus status) {
            this.status = status;
        }
    }
}
