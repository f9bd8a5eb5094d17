namespace Torlalor.INSITE.CNL.Monitors
{
    using System;

    /// <summary>
    /// Monitors one parameter: while started, each new value is reported through DataChanged.
    /// </summary>
    public interface IMonitor
    {
        event EventHandler<MonitorDataChangedEventArgs> DataChanged;

        /// <summary>
        /// Starts reading the parameter every pollingRate milliseconds, or every updateRate
        /// milliseconds when pollingRate is 0.
        /// </summary>
        void Start(int pollingRate, int updateRate);

        void Stop();
    }
}
