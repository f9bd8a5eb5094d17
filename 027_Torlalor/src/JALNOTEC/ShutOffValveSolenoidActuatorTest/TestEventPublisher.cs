/*
 * Relays the model's events to the presenter. The model calls the internal raise methods, each of
 * which fires its one event with the sender and arguments unchanged. An event with no subscriber
 * is skipped.
 */
using System;

namespace Torlalor.JALNOTEC.ShutOffValveSolenoidActuatorTest
{
    /// <summary>
    /// The model's events: monitor values, the test status, errors, a run's end and the test enable.
    /// </summary>
    public class TestEventPublisher
    {
        public event EventHandler<MonitorUpdatedEventArgs> OnMonitorUpdated;

        public event EventHandler<TestStatusUpdatedEventArgs> OnTestStatusChanged;

        public event EventHandler<ErrorOccurredEventArgs> OnError;

        public event EventHandler<RunOperationEventArgs> OnRunComplete;

        public event EventHandler<EventArgs> OnTestEnable;

        /// <summary>
        /// The model passes itself as sender, so handlers see the model rather than this publisher.
        /// </summary>
        internal void MonitorUpdated(object sender, MonitorUpdatedEventArgs e)
        {
            OnMonitorUpdated?.Invoke(sender, e);
        }

        internal void TestStatusChanged(object sender, TestStatusUpdatedEventArgs e)
        {
            OnTestStatusChanged?.Invoke(sender, e);
        }

        internal void Error(object sender, ErrorOccurredEventArgs e)
        {
            OnError?.Invoke(sender, e);
        }

        internal void RunComplete(object sender, RunOperationEventArgs e)
        {
            OnRunComplete?.Invoke(sender, e);
        }

        internal void TestEnable(object sender, EventArgs e)
        {
            OnTestEnable?.Invoke(sender, e);
        }
    }
}
