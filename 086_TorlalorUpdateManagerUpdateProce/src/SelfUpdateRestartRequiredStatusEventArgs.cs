/*
 * Carries a forced-exit flag for self-update restart handlers; unlike ExitRequiredEventArgs,
 * ForceExit has a public setter, so handlers may change it.
 */
using System;

namespace Torlalor.UpdateManager.UpdateProcess
{
    public class SelfUpdateRestartRequiredStatusEventArgs : EventArgs
    {
        private bool _forceExit;

        public bool ForceExit
        {
            get { return _forceExit; }
            set { _forceExit = value; }
        }

        public SelfUpdateRestartRequiredStatusEventArgs(bool forceExit)
        {
            ForceExit = forceExit;
        }
    }
}
