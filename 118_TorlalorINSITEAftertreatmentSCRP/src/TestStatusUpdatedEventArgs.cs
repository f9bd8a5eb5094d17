using System;

namespace Torlalor.INSITE.AftertreatmentSCRPerformanceTest
{
    /// <summary>
    /// Carries the overall test status the ECM reports, for the view's status area.
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        private SCRPerformanceTestStatus _testStatus;

        /// <summary>
        /// Overall status of the SCR performance test
        /// </summary>
        public SCRPerformanceTestStatus TestStatus
        {
            get
            {
                return this._testStatus;
            }

            set
            {
                this._testStatus = value;
            }
        }

        /// <summary>
        /// TestStatusUpdatedEventArgs(), Constructor of TestStatusUpdatedEventArgs
        /// </summary>
        /// <param name="testStatus">Overall status of the SCR performance test</param>
        public TestStatusUpdatedEventArgs(SCRPerformanceTestStatus testStatus)
        {
            this._testStatus = testStatus;
        }
    }
}
