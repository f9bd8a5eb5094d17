using System;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.Insite.AftDEFDoserPumpManualOverrideTest
{
    /// <summary>
    /// TestStatusUpdatedEventArgs - this method is referenced by the Test events handlers
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {

        /// <summary>
        /// Test Status
        /// </summary>
        private TestStatusEnum status;

        /// <summary>
        /// Test Status 
        /// </summary>
        public TestStatusEnum Status
        {
            // The setter lets a handler change the status seen by later handlers of the same
            // event.
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="status"></param>
        public TestStatusUpdatedEventArgs(TestStatusEnum status)
        {
            // Any TestStatusEnum value is accepted, including ones the presenter maps to an empty
            // string.
            this.status = status;
        }
    }
}
