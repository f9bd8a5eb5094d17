using System;

namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
    /// <summary>
    /// Passes the test model from the screen to the presenter; the model is fixed once the args are
    /// built.
    /// </summary>
    public class SetModelArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Gets the test set model.
        /// </summary>
        public ITestModel TestSetModel { get; }

        #endregion Properties

        #region Construction

        /// <summary>
        /// Constructs the <see cref="SetModelArgs"/> class.
        /// </summary>
        /// <param name="testSetModel">The test set model.</param>
        public SetModelArgs(ITestModel testSetModel)
        {
            // No null check here, so a null model is passed on as it is.
            this.TestSetModel = testSetModel;
        }

        #endregion Construction
    }
}
