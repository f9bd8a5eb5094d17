using System;

namespace Torlalor.INSITE.AftertreatmentSCDTest
{
    /// <summary>
    /// The state of the test on the page.
    /// </summary>
    public enum TestState
    {
        Starting,
        Stopped
    }

    /// <summary>
    /// Carries the test's status text as the logic reports it.
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        public TestStatusUpdatedEventArgs(string updatedString)
        {
            UpdatedString = updatedString;
        }

        public string UpdatedString { get; private set; }
    }
}
