namespace Torlalor.JALNOTEC.AirHandlingPerformanceTest
{
    using System;
    // The model's contract is in the part's INSITE namespace.
    using Torlalor.INSITE.AirHandlingPerformanceTest;

    public class SetModelArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Keeps the model reference as passed, including null, and TestSetModel always returns
        /// that same reference.
        /// </summary>
        public SetModelArgs(ITestModel testSetModel)
        {
            this.testSetModel = testSetModel;
        }

        #endregion Constructors

        #region Properties

        public ITestModel TestSetModel
        {
            get { return testSetModel; }
        }

        #endregion Properties

        #region Fields

        //holds the ecm test set model

        private ITestModel testSetModel;

        #endregion Fields
    }
}
