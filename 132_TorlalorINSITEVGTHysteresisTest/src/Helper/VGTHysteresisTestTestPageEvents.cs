using System;
using System.Windows.Forms;

using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Localization;
using Torlalor.INSITE.CNL.Events;

using ECMTESTAPILib;

namespace Torlalor.INSITE.VGTHysteresisTest.Helper
{
    /// <summary>
    /// Error occurred event arguments.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        /// <summary>
        /// Get Error event arguments.
        /// </summary>
        public VGTHysteresisTestError Error { get; set; }

        /// <summary>
        /// Error occurred event arugments.
        /// </summary>
        /// <param name="error">Error type encountered.</param>
        public ErrorOccurredEventArgs(VGTHysteresisTestError error)
        {
            // The error is stored as given, with no check.
            Error = error;
        }
    }

    /// <summary>
    /// Status Update arguments.
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Get test status event args.
        /// </summary>
        public VGTHysteresisTestStatus Status { get; set; }

        /// <summary>
        /// Carries the new test status from the logic to the page's TestStatusUpdated handler.
        /// </summary>
        public TestStatusUpdatedEventArgs(VGTHysteresisTestStatus status)
        {
            // Settable after construction, so a handler may change Status before later handlers
            // read it.
            Status = status;
        }
    }
}
