using System;

namespace Torlalor.INSITE.AdefSystemLeakTestVer2
{
    /// <summary>
    /// Event payload of a monitored value: the test's counts the ECM reports, or the DEF pressure
    /// reading the presenter publishes before a start.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        public int Counts { get; set; }

        public MonitorUpdatedEventArgs(int counts)
        {
            this.Counts = counts;
        }
    }

    /// <summary>
    /// Event payload of the test's status, as the ECM reports it or as the presenter decides it.
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        public TestStatus TestStatus { get; set; }

        public TestStatusUpdatedEventArgs(TestStatus testStatus)
        {
            this.TestStatus = testStatus;
        }
    }

    /// <summary>
    /// Event payload of an error of the test logic.
    /// </summary>
    public class ErrorOccurredEventArgs : EventArgs
    {
        public TestError Error { get; set; }

        public ErrorOccurredEventArgs(TestError error)
        {
            this.Error = error;
        }
    }

    /// <summary>
    /// A monitored parameter's name and unit, as the monitor grid shows them.
    /// </summary>
    public struct ParameterDisplayInfo
    {
        public ParameterDisplayInfo(string displayName, string displayUnits)
        {
            this.DisplayName = displayName;
            this.DisplayUnits = displayUnits;
        }

        public string DisplayName { get; private set; }

        public string DisplayUnits { get; private set; }
    }

    /// <summary>
    /// The text of a test error, from the test's resource table.
    /// </summary>
    internal static class TestErrorExtensions
    {
        extension(TestError error)
        {
            public string ErrorMessage => string.Format(TestResources.ResourceManager.GetString(error.ToString()), (int)error);
        }
    }
}
