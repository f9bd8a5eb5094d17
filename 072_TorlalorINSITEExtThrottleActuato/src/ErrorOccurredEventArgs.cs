/*
 * Event data carrying the TestError a model reports; TestPresenter ignores None and stops the test
 * on any other value while its view is open.
 */
namespace Torlalor.INSITE.ExtThrottleActuatorInstallCalibrateTest
{
    using System;

    public class ErrorOccurredEventArgs : EventArgs
    {
        private TestError error;

        public TestError Error
        {
            get
            {
                return this.error;
            }
            set
            {
                this.error = value;
            }
        }

        public ErrorOccurredEventArgs(TestError error)
        {
            this.error = error;
        }
    }
}
