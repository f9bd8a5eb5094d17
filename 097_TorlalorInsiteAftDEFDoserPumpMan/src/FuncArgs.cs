using System;

namespace Torlalor.Insite.AftDEFDoserPumpManualOverrideTest
{
    /// <summary>
    /// Arguments of a request the view asks the presenter (can the test be exited, is it active);
    /// the answer is RequestStatus. Wparam and Lparam carry a request's data.
    /// </summary>
    public class FuncArgs : EventArgs
    {
        /// <summary>
        /// The answer to the request.
        /// </summary>
        public bool RequestStatus { get; set; }

        /// <summary>
        /// The request's first datum.
        /// </summary>
        public object Wparam { get; set; }

        /// <summary>
        /// The request's second datum.
        /// </summary>
        public object Lparam { get; set; }
    }
}
