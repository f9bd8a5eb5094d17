namespace Torlalor.INSITE.CNL.Monitors
{
    using System;

    /// <summary>
    /// A new value of a monitored parameter.
    /// </summary>
    public class MonitorDataChangedEventArgs : EventArgs
    {
        public MonitorDataChangedEventArgs(string parameterToken, object value, int updateCount)
        {
            this.ParameterToken = parameterToken;
            this.Value = value;
            this.UpdateCount = updateCount;
        }

        public string ParameterToken { get; private set; }

        /// <summary>
        /// The value as the kernel read it (raw).
        /// </summary>
        public object Value { get; private set; }

        /// <summary>
        /// How many values the monitor has reported since it was started, this one included.
        /// </summary>
        public int UpdateCount { get; private set; }
    }
}
