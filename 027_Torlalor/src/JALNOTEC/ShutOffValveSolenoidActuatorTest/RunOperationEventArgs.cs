using System;

namespace Torlalor.JALNOTEC.ShutOffValveSolenoidActuatorTest
{
    /// <summary>
    /// Event Argument for Run Operation Events
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        /// <summary>
        /// Error
        /// </summary>
        private RunOperationEventError _Error;

        /// <summary>
        /// Error Property
        /// </summary>
        public RunOperationEventError Error
        {
            // Holds the run error given when the run-complete event is raised; the presenter does
            // not read it.
            get { return _Error; }
            set { _Error = value; }
        }

        /// <summary>
        /// The error can be replaced later through the setter.
        /// </summary>
        public RunOperationEventArgs(RunOperationEventError error)
        {
            // Initialise fields
            this.Error = error;
        }
    }

}
