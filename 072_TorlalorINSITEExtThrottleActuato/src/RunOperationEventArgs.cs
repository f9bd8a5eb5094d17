/*
 * Event data carrying the RunOperationEventError of a finished model action; TestPresenter treats
 * None as success and stops the test on any other value.
 */
namespace Torlalor.INSITE.ExtThrottleActuatorInstallCalibrateTest
{
    
    
    using System;

    public class RunOperationEventArgs : EventArgs
    {
        private RunOperationEventError error;

        public RunOperationEventError Error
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

        public RunOperationEventArgs(RunOperationEventError error)
        {
            this.error = error;
        }
    }
}
