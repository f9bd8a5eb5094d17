using System;

namespace Torlalor.INSITE.AftertreatmentEngineOutNOxSensorTest
{
    /// <summary>
    /// The model the host gave the view (its helper), handed on to the presenter.
    /// </summary>
    public class SetModelArgs : EventArgs
    {
        public SetModelArgs(ITestModel testSetModel)
        {
            TestSetModel = testSetModel;
        }

        public ITestModel TestSetModel { get; private set; }
    }
}
