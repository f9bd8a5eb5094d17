/*
 * Passes one flag to exit handlers saying whether the exit is forced; the flag is set in the
 * constructor and is read-only to subscribers.
 */
using System;

namespace Torlalor.UpdateManager.UpdateProcess
{
    /// <summary>
    /// Information required to close the application
    /// </summary>
    public class ExitRequiredEventArgs : EventArgs
    {
        private bool _forceExit;

        public bool ForceExit
        {
            get { return _forceExit; }
            private set { _forceExit = value; }
        }

        public ExitRequiredEventArgs(bool forceExit)
        {
            ForceExit = forceExit;
        }
    }
}
