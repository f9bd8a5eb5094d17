using System;

namespace Torlalor.INSITE.AftertreatmentEngineOutNOxSensorTest
{
    /// <summary>
    /// An operation of the test that failed on the ECM.
    /// </summary>
    public class RunOperationEventArgs : EventArgs
    {
        public RunOperationEventArgs(RunOperationEventError error)
        {
            Error = error;
        }

        public RunOperationEventError Error { get; private set; }
    }
}
