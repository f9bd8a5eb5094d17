namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    using System;
    using RunOperationEventError = Torlalor.INSITE.CylinderBankCutoutTest.RunOperationEventError;

    /// <summary>
    /// This class holds the data that needs to be narrowed down when
    /// dealing with run operation completed.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RunOperationEventArgs"/> class.
        /// </summary>
        /// <param name="error">
        /// If an error kept in the run operation, we need the error details also to be kept.
        /// </param>
        public RunOperationEventArgs(RunOperationEventError error)
        {
            // Stored as given with no null check, and it can be replaced later through the public
            // setter.
            this.Error = error;
        }

        /// <summary>
        /// Gets or sets the error that occurred during the Run Operation.
        /// </summary>
        public RunOperationEventError Error { get; set; }
    }
}
