using System;

namespace Torlalor.INSITE.FuelLevelOverrideTest
{
    /// <summary>
    /// Arguments for the Fuel Level Override test Operation event.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public RunOperationEventArgs(RunOperationEventError error)
        {
            // A null error marks a run operation event that carries no failure.
            this.Error = error;
        }

        /// <summary>
        /// Fuel Level Override test operation error.
        /// </summary>
        public RunOperationEventError Error { get; set; }
    }
}
