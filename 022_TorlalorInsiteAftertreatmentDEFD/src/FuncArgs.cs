using System;

namespace Torlalor.Insite.AftertreatmentDEFDoserAirValveOverrideTest
{
    /// <summary>
    /// Carries a request of the view to the presenter and the presenter's answer back.
    /// </summary>
    public class FuncArgs : EventArgs
    {
        /// <summary>
        /// The answer to the request; false until the presenter answers.
        /// </summary>
        public bool RequestStatus { get; set; }
    }
}
