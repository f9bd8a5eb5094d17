using System;

namespace Torlalor.INSITE.AdefSystemLeakTest
{
    /// <summary>
    /// The test's monitor manager component (ComponentFactory creates it for the test logic): it
    /// monitors the tokens registered with it, raises DataChanged with each new value, gives the
    /// latest value of any token, and holds the command tokens (with their response tokens) that
    /// the test sequence sends the start and stop commands to.
    /// </summary>
    public interface IMonitorManager : IDisposable
    {
        /// <summary>
        /// Raised with each new value of a monitored token; on the thread that created the
        /// component (the page's) while UIEnabled is set.
        /// </summary>
        event EventHandler<MonitorDataChangedEventArgs> DataChanged;

        string ComponentName { get; set; }

        /// <summary>
        /// How often (ms) a monitored token is read; 0 reads it at the update interval.
        /// </summary>
        int SetPollRate { get; set; }

        /// <summary>
        /// How often (ms) the values of the monitored tokens are handed on.
        /// </summary>
        int UpdateInerval { get; set; }

        bool UIEnabled { get; set; }

        /// <summary>
        /// Whether the test's connection is a simulator connection.
        /// </summary>
        bool IsSimulatorStarTConnection { get; }

        /// <summary>
        /// The latest value of a token: the last one monitored, else read from the ECM now.
        /// </summary>
        MonitorDataChangedEventArgs RequestMonitor(string token);

        /// <summary>
        /// Monitors a token.
        /// </summary>
        void RegisteredToken(string token);

        /// <summary>
        /// Registers a command token, whose answer the ECM gives in its response token.
        /// </summary>
        void RegisteredToken(string commandToken, string responseToken);

        void UnregisteredToken(string token);

        /// <summary>
        /// Stops monitoring every token and forgets the command tokens.
        /// </summary>
        void UnregisteredRegisteredTokens();
    }

    /// <summary>
    /// A token's value as the monitor manager gives it.
    /// </summary>
    public class MonitorDataChangedEventArgs : EventArgs
    {
        public MonitorDataChangedEventArgs(Parameters parameters)
        {
            Parameters = parameters;
        }

        public Parameters Parameters { get; private set; }
    }

    /// <summary>
    /// A token, its raw value as text (invariant culture; null when it could not be read) and the
    /// short name of its unit.
    /// </summary>
    public class Parameters
    {
        public Parameters(string parameterId, string value, string units)
        {
            ParameterId = parameterId;
            Value = value;
            Units = units;
        }

        public string ParameterId { get; private set; }

        public string Value { get; private set; }

        public string Units { get; private set; }
    }
}
