using System;

namespace Plotting
{
    /// <summary>
    /// Tells whether plotting started or stopped (PlotControlBase.StartedStopped).
    /// </summary>
    internal class ChangeArgs : EventArgs
    {
        public ChangeArgs(bool started)
        {
            Started = started;
        }

        /// <summary>True when plotting started, false when it stopped.</summary>
        public bool Started { get; private set; }
    }
}
