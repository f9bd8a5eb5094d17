using System;

namespace Torlalor.INSITE.EGRDeltaPressureAutoZeroTest.Util
{
    /// <summary>
    /// Passes the test model from the page to the presenter.
    /// </summary>
    public class SetModelArgs : EventArgs
    {
        public SetModelArgs(ITestModel testSetModel)
        {
            this.TestSetModel = testSetModel;
        }

        public ITestModel TestSetModel { get; private set; }
    }
}
