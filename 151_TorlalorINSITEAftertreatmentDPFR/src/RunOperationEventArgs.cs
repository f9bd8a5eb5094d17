/*
 * Carries a RunOperationEventError as an event payload; the settable Error property lets a handler
 * replace it after construction.
 */
namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer {
    using System;

    public class RunOperationEventArgs : EventArgs {
        private RunOperationEventError error;

        public RunOperationEventError Error {
            get { return error; }
            set { error = value; }
        }

        public RunOperationEventArgs(RunOperationEventError error) {
            this.error = error;
        }
    }
}
