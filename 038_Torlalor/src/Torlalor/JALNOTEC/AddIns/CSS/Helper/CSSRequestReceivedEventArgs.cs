using System;

namespace Torlalor.JALNOTEC.AddIns.CSS.Helper
{
    /// <summary>
    /// Class to hold the arguments provided in CSSRequestReceived event
    /// </summary>
    public class CSSRequestReceivedEventArgs : System.EventArgs
    {
        #region private memebers

        //Member to hold request related arguments.
        private CSSArgument m_cssRequest;

        #endregion

        /// <summary>
        /// Create an instance for this class. This is necessary as you need to provide the
        /// all CSS arguments while raising the event..
        /// </summary>
        /// <param name="cssArguments"></param>
        public CSSRequestReceivedEventArgs(CSSArgument cssArguments)
        {
            // The setter is public, so a handler can replace the arguments after the event is
            // raised; other handlers for the same event see whatever value is current.
            CSSRequestArguments = cssArguments;
        }

        /// <summary>
        /// Gets/Sets the CSS arguments associated with the event.
        /// </summary>
        public CSSArgument CSSRequestArguments
        {
            get { return m_cssRequest; }
            set { m_cssRequest = value; }
        }
    }
}
