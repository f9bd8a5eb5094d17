/*
 * Carry the model's reports to the presenter: a new test status, a test error, an operation error
 * and a monitored parameter's new display value. ParameterDisplayInfo gives the name and unit for
 * a monitor grid row. Each object holds what it was built with, and its setters are private, so
 * nothing outside can change it afterwards.
 */
using System;

namespace Torlalor.INSITE.HPFSActuatorOverrideTest
{
    public class TestStatusUpdatedEventArgs : EventArgs
    {
        public TestStatusUpdatedEventArgs(HPFSActuatorOverrideTestStatus status)
        {
            Status = status;
        }

        public HPFSActuatorOverrideTestStatus Status { get; private set; }
    }

    public class ErrorOccurredEventArgs : EventArgs
    {
        public ErrorOccurredEventArgs(HPFSActuatorOverrideTestError error)
        {
            Error = error;
        }

        public HPFSActuatorOverrideTestError Error { get; private set; }
    }

    public class RunOperationEventArgs : EventArgs
    {
        public RunOperationEventArgs(RunOperationEventError error)
        {
            Error = error;
        }

        public RunOperationEventError Error { get; private set; }
    }

    /// <summary>
    /// A new display value of a monitored parameter, by its token.
    /// </summary>
    public class MonitorUpdatedEventArgs : EventArgs
    {
        public MonitorUpdatedEventArgs(string tokenId, string value)
        {
            TokenId = tokenId;
            Value = value;
        }

        /// <summary>
        /// The presenter finds the grid row by this token's position in the supported monitor list,
        /// so a token that is not in the list updates no row.
        /// </summary>
        public string TokenId { get; private set; }

        public string Value { get; private set; }
    }

    /// <summary>
    /// The name and unit of a parameter as the page shows them.
    /// </summary>
    public struct ParameterDisplayInfo
    {
        /// <summary>
        /// Calling this() zeroes the struct first, which older C# compilers require before a struct
        /// constructor may set its auto-properties.
        /// </summary>
        public ParameterDisplayInfo(string displayName, string displayUnit)
            : this()
        {
            DisplayName = displayName;
            DisplayUnit = displayUnit;
        }

        public string DisplayName { get; private set; }

        public string DisplayUnit { get; private set; }
    }
}
