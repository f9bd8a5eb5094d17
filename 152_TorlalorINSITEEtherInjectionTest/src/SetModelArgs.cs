/*
 * Carries a test model as a read-only value set at construction. The view's SetModel event
 * delivers it to the presenter's OnSetView, whose body is empty, so the model is not taken from it
 * there.
 */
using System;

namespace Torlalor.INSITE.EtherInjectionTest
{
    /// <summary>
    /// Event arguments for setting the IModel
    /// </summary>
    public class SetModelArgs : EventArgs
    {
        #region Fields

        private ITestModel testSetModel;

        #endregion Fields

        #region Constructor

        public SetModelArgs(ITestModel testSetModel)
        {
            this.testSetModel = testSetModel;
        }

        #endregion Constructor

        #region Properties

        public ITestModel TestSetModel
        {
            get { return testSetModel; }
        }

        #endregion Properties
    }
}
