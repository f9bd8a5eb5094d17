using System;
using System.Globalization;
using System.Windows.Forms;

namespace Torlalor.INSITE.AftertreatmentSCDTest
{
    /// <summary>
    /// The test page's status: its parameters, the progress of the monitors, the status text and
    /// the subscriber that brings the logic's events to the page.
    /// </summary>
    public sealed partial class AftertreatmentSCDTestPage
    {
        /// <summary>
        /// The parameters the test retrieves, the ECM's test status first.
        /// </summary>
        private string[] parameterList;

        /// <summary>
        /// The progress of the monitors an event names, in turn: the page's progress bar.
        /// </summary>
        private MonitorProgress[] monitorTable;

        /// <summary>
        /// The test status the logic reports.
        /// </summary>
        private event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

        private static string[] PopulateParameterList()
        {
            return new string[] { AftertreatmentSCDTestLogic.StatusToken.ToString(CultureInfo.InvariantCulture) };
        }

        /// <summary>
        /// Keeps the test's state; a stopped test shows no progress.
        /// </summary>
        private void SetTestStatus(TestState state)
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new Action<TestState>(SetTestStatus), state);
                return;
            }
            testState = state;
            if (TestState.Stopped == state)
            {
                SetVisibleStatus(false);
            }
        }

        /// <summary>
        /// Shows a status: the text of a resource given by its name, else the text given.
        /// </summary>
        private void DisplayTestStatus(string status)
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(DisplayTestStatus), status);
                return;
            }
            statusTextBox.Text = Resources.ResourceManager.GetString(status) ?? status;
        }

        /// <summary>
        /// Shows or hides the progress of the monitors.
        /// </summary>
        private void SetVisibleStatus(bool visible)
        {
            progressBar.Visible = visible;
        }

        /// <summary>
        /// The progress of a monitor on a progress bar. While progress is not allowed, a step
        /// leaves the bar as it is.
        /// </summary>
        private sealed class MonitorProgress
        {
            private readonly ProgressBar bar;

            public MonitorProgress(ProgressBar bar)
            {
                this.bar = bar;
            }

            public bool AllowProgress { get; set; }

            public int Minimum
            {
                get { return bar.Minimum; }
                set { bar.Minimum = value; }
            }

            public int Maximum
            {
                get { return bar.Maximum; }
                set { bar.Maximum = value; }
            }

            public int Value
            {
                get { return bar.Value; }
                set { bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, value)); }
            }

            /// <summary>
            /// A complete monitor's bar steps to its end.
            /// </summary>
            public void StepValue()
            {
                if (AllowProgress)
                {
                    Value = Maximum;
                }
            }
        }

        /// <summary>
        /// The page's subscriber to its logic's events: shows them on the page's thread.
        /// </summary>
        public sealed class AftertreatmentSCDTestEvent
        {
            private readonly AftertreatmentSCDTestPage page;

            public AftertreatmentSCDTestEvent(AftertreatmentSCDTestPage page)
            {
                this.page = page;
            }

            internal void MonitorUpdated(MonitorUpdatedEventArgs e)
            {
                Show(() => page.OnEvtMonitorUpdated(page, e));
            }

            internal void TestStatusUpdated(TestStatusUpdatedEventArgs e)
            {
                Show(() => page.TestStatusUpdated?.Invoke(page, e));
            }

            private void Show(Action action)
            {
                if (!page.IsDisposed && page.IsHandleCreated)
                {
                    page.BeginInvoke(action);
                }
            }
        }
    }
}
