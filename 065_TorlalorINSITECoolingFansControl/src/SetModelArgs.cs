using System;

namespace Torlalor.INSITE.CoolingFansControlTest
{
    /// <summary>
    ///  Event argument class that carries the test model to be set.
    /// </summary>
    public class SetModelArgs : EventArgs
    {
        /// <summary>
        /// Read-only after construction; the model can only be supplied through the constructor.
        /// </summary>
        private ITestModel _testSetModel;
        /// <summary>
        /// Gets the model.
        /// </summary>
        public ITestModel TestSetModel
        {
            get { return _testSetModel; }
        }

       

        /// <summary>
        /// Initializes a new instance of the SetModelArgs class.
        /// </summary>
        /// <param name="testSetModel">The test model.</param>
        public SetModelArgs(ITestModel testSetModel)
        {
            // A null model is stored without complaint, so the receiver must check it.
            _testSetModel = testSetModel;
            return; 
        }
    }
}
