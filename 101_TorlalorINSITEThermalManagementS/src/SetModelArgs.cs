using System;

namespace Torlalor.INSITE.ThermalManagementSystemManualDeaeration
{
    /// <summary>
    /// The event argument for the SetModel
    /// </summary>
    public class SetModelArgs : EventArgs
    {
        /// <summary>
        /// Fixed at construction; OnSetModel hands it to SetModel, which replaces whatever model
        /// the presenter held.
        /// </summary>
        private ITestModel testSetModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetModelArgs"/> class.
        /// </summary>
        /// <param name="testSetModel">The test set model.</param>
        public SetModelArgs(ITestModel testSetModel)
        {
            // A null model is stored as given, and later presenter calls that use the model would
            // then fail.
            this.testSetModel = testSetModel;
        }

        #region Properties

        /// <summary>
        /// Gets the test set model.
        /// </summary>
        public ITestModel TestSetModel
        {
            get { return this.testSetModel; }
        }
       
        #endregion Properties
    }
}
