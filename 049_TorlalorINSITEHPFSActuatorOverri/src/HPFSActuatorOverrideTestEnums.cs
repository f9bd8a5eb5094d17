namespace Torlalor.INSITE.HPFSActuatorOverrideTest
{
    /// <summary>
    /// Values that represent the run state of the test, as the model's precondition, start and
    /// stop return it.
    /// </summary>
    public enum HPFSActuatorOverrideTestState
    {
        /// <summary>
        /// Nothing checked yet.
        /// </summary>
        Initialize,

        /// <summary>
        /// The precondition holds: the override can be started.
        /// </summary>
        Ready,

        /// <summary>
        /// The precondition does not hold: the ECM does not enable the test, reports a status that
        /// keeps the override from running, or could not be read.
        /// </summary>
        Precondition,

        Running,

        Stopped,

        /// <summary>
        /// The ECM did not take the override operation.
        /// </summary>
        OperationFailed
    }

    /// <summary>
    /// Error values the test can report. The codes start at 49000; later members follow on.
    /// </summary>
    public enum HPFSActuatorOverrideTestError
    {
        None = 0,

        FailedToReadParameterData = 49000,

        FailedToReadTestStatus,

        /// <summary>
        /// Apply was asked for with no power mode chosen.
        /// </summary>
        PowerModeNotSelected
    }

    /// <summary>
    /// Tells which run of the override operation failed when the model raises ErrorOccurredInOperation.
    /// </summary>
    public enum RunOperationEventError
    {
        StartOperationFailed,
        StopOperationFailed,
        ApplyOperationFailed
    }

    /// <summary>
    /// The power modes the override operation takes as its argument, as the ECM numbers them: the
    /// three the user chooses from, in their order, and Off, which the stop sends.
    /// </summary>
    internal enum OperationInputArgument
    {
        Off = 0,
        Low = 1,
        Medium = 2,
        High = 3
    }
}
