using System;
using Torlalor.INSITE.AFTCBPMatterSensorRegenerationTest;

namespace Torlalor.JALNOTEC.AFTCBPMatterSensorRegenerationTest
{
    /// <summary>
    /// The RunOperation Event Arguments, containing whether or not a error has 
    /// occurred, as well as a description of that error if it has.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        #region Member Var

        /// <summary>
        /// May be null; OnRunOperation passes it to the error display unchecked.
        /// </summary>
        private RunOperationEventError error;

        /// <summary>
        /// Gets or sets the error.
        /// </summary>
        /// <value>
        /// The error.
        /// </value>
        public RunOperationEventError Error
        {
            get { return error; }
            set { error = value; }
        }

      #endregion

      /// <summary>
      /// Initializes a new instance of the <see cref="RunOperationEventArgs"/> class.
      /// </summary>
      /// <param name="error">The error.</param>
      public RunOperationEventArgs(RunOperationEventError error) : base()
        {
            this.error = error;
        }
    }
}
