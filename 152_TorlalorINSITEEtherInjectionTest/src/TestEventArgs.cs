using System;

namespace Torlalor.INSITE.EtherInjectionTest
{
    /// <summary>
    /// Carries the status the ECM reports for the test.
    /// </summary>
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        public TestStatusUpdatedEventArgs(TestStatus status)
        {
            Status = status;
        }

        public TestStatus Status { get; private set; }
    }

    /// <summary>
    /// Carries a monitored parameter's new display value.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        public MonitorUpdatedEventArgs(string parameterId, string value)
        {
            ParameterId = parameterId;
            Value = value;
        }

        public string ParameterId { get; private set; }

        public string Value { get; private set; }
    }

    /// <summary>
    /// A parameter's display name and unit, from the metadata.
    /// </summary>
    public class ParameterDisplayInfo
    {
        public ParameterDisplayInfo(string displayName, string displayUnit)
        {
            DisplayName = displayName;
            DisplayUnit = displayUnit;
        }

        public string DisplayName { get; private set; }

        public string DisplayUnit { get; private set; }
    }
}
