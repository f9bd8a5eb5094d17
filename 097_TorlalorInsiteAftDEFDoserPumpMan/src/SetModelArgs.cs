using System;

namespace Torlalor.Insite.AftDEFDoserPumpManualOverrideTest
{
    /// <summary>
    /// Passes the test model from the view to the presenter.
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
