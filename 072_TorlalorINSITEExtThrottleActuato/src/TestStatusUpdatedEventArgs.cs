/*
 * Event data carrying the TestStatus a model reports; TestPresenter shows each new status and
 * stops the test on a terminal one.
 */
namespace Torlalor.INSITE.ExtThrottleActuatorInstallCalibrateTest
{
    using System;

    public class TestStatusUpdatedEventArgs : EventArgs
    {
        private TestStatus status;

        public TestStatus Status
        {
            get
            {
                return this.status;
            }
            set
            {
                this.status = value;
            }
        }

        public TestStatusUpdatedEventArgs(TestStatus status)
        {
            this.status = status;
        }
    }
}
