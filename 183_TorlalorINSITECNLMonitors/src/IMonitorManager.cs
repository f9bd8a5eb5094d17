namespace Torlalor.INSITE.CNL.Monitors
{
    using System;

    /// <summary>
    /// Hands out the monitors of an ECU's parameters, one per parameter token.
    /// </summary>
    public interface IMonitorManager : IDisposable
    {
        /// <summary>
        /// Raised with every new value of any monitor the manager handed out.
        /// </summary>
        event EventHandler<MonitorDataChangedEventArgs> DataChanged;

        /// <summary>
        /// The monitor of a parameter (its id as text); the same monitor for the same token.
        /// </summary>
        IMonitor GetMonitor(string parameterToken);
    }
}
