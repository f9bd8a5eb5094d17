using System;

namespace Torlalor.INSITE.AftertreatmentEngineOutNOxSensorTest
{
    /// <summary>
    /// A question the view asks its presenter (may the page be left, is the test active); the
    /// presenter answers in RequestStatus.
    /// </summary>
    public class FuncArgs : EventArgs
    {
        /// <summary>
        /// The answer; false unless a handler sets it.
        /// </summary>
        public bool RequestStatus { get; set; }
    }
}
