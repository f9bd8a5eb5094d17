/*
 * Carries a TestError as an event payload; the settable Error property lets a handler replace it
 * after construction.
 */
namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer {
    using System;

    public class ErrorOccurredEventArgs : EventArgs {
        private TestError error;

        public TestError Error {
            get { return error; }
            set { error = value; }
        }

        public ErrorOccurredEventArgs(TestError error) {
            this.error = error;
        }
    }
}
