using System.Runtime.CompilerServices;

namespace Torlalor.INSITE.AftertreatmentDEFDoserAccuracyTest
{

    #region Enums for Test feature

    /// <summary>
    /// Enum defines the different types of buttons needed by the user
    /// </summary>
    public enum ButtonType
    {
        /// <summary>
        /// Button type to display OK, Cancel button in the dialog window
        /// </summary>
        OkCancel = 1,

        /// <summary>
        /// Button type to display Yes, No button in the dialog window
        /// </summary>
        YesNo = 4,
    }

    /// <summary>
    /// Enum defines the different Message IDs in frame work
    /// </summary>
    internal enum MessageIDs
    {
        /// <summary>
        ///  Message IDs stored in messages feature
        /// </summary>
        Title = 738,
        Subtitle = 739,
        /// <summary>
        /// The IDs are not contiguous or ordered; Instructions (733) falls between the warning IDs.
        /// Code must not iterate or compute IDs by range, and a new member needs its own explicit
        /// value.
        /// </summary>
        Instructions = 733,
        /// <summary>
        /// The small values here (4, 56, 213 and so on) are kept separately from the 7xx block.
        /// Each number must equal the key of its text in the messages store, so changing one
        /// changes the text shown.
        /// </summary>
        StatusHeader = 4,
        MonitorsHeader = 213,
        InstructionsHeader = 270,
        ShowButton = 56,
        ParameterText = 273,
        ValueText = 274,
        UnitText = 237,

        /// <summary>
        /// Below are the Message IDs values retrieved from Messages.xml file
        /// that will be set on to the Graphical User Interface(GUI) depending
        /// on the value of Test Status sensor attribute
        /// </summary>
        Active = 729,
        /// <summary>
        /// These members share names with TestStatus members but not their numbers; for example,
        /// TestStatus.Active is 1 while this Active is 729. A status must be turned into a message
        /// ID by name, and never by casting its numeric value.
        /// </summary>
        Inactive = 722,
        ActiveFault = 725,
        DoserLostPressure = 735,
        DoserPrimed = 721,
        DoserPurging = 730,
        EngineStopped = 724,
        LowTankLevel = 723,
        LowTankTemperature = 731,
        PreconditioningCompleted = 727,
        RetryLimitReached = 720,
        TestCompleted = 736,
        DosingState = 728,
        /// <summary>
        /// TestStatus.TestOperationInitiated is 99, outside the range of the other statuses. Only
        /// the name ties it to 726, so a numeric range check on statuses would not cover it.
        /// </summary>
        TestOperationInitiated = 726,
        /// <summary>
        /// WarningHeader has the same value as Title (738). Enum.ToString, Enum.GetName and parsing
        /// of 738 therefore cannot tell the two apart, and both members retrieve the same message
        /// text.
        /// </summary>
        WarningHeader = 738,
        WarningOnStart = 732,
        WarningOnPrecondition = 734,
        WarningOnComplete = 737,
        /// <summary>
        /// Unlike the status messages above, this member and InvalidArguments have no TestStatus
        /// counterpart. Their names match the TestState members InvalidAppState and
        /// InvalidArguments more closely than any status.
        /// </summary>
        WarningInvalidApplication = 35,
        /// <summary>
        /// This value (36) has no numeric link to TestError.StopOperationFailed (15047) or
        /// RunOperationEventError.StopOperationFailed (1). Converting between these enums by cast
        /// gives an unrelated member.
        /// </summary>
        StopOperationFailed = 36,
        /// <summary>
        /// InvalidArguments (740) is the highest value shown. A new message ID must not reuse any
        /// existing number unless the shared text is wanted, as with Title and WarningHeader.
        /// </summary>
        InvalidArguments = 740,
    }

    /// <summary>
    /// Enum defines the operation arguments that are supported and defined for
    /// the DEF Doser Accuracy Test feature
    /// </summary>
    internal enum OperationInputArgument
    {
        /// <summary>
        /// No input arguments required for START operation
        /// </summary>
        Start = 0,

        /// <summary>
        /// No input arguments required for STOP operation
        /// </summary>
        Stop,
    }

    #endregion

    #region Test Errors

    /// <summary>
    /// Enum defines the errors that were produced explicitly in RunOperation event
    /// </summary>
    public enum RunOperationEventError
    {
        /// <summary>
        /// Server-side error occurred when attempting to start operation
        /// </summary>
        StartOperationFailed = 0,

        /// <summary>
        /// Server-side error occurred when attempting to stop operation
        /// </summary>
        StopOperationFailed,
    }

    /// <summary>
    /// Defines DEF Accuracy Test error codes from Ecm.Service.ErrorCodes feature.
    /// </summary>
    public enum TestError
    {
        /// <summary>
        /// Represents no error
        /// </summary>
        None = 0,
        /// <summary>
        /// Represents error to read parameters
        /// </summary>
        FailedToReadParameterData = 48000,

        /// <summary>
        /// Represents error to read test status enum from sensor's attribute.
        /// </summary>
        FailedToReadTestStatusEnum = 48001,

        /// <summary>
        /// Represents server-side error occurred when attempting to stop operation
        /// </summary>
        StopOperationFailed = 15047,
    }

    #endregion

    #region Test Events

    /// <summary>
    /// Enum that defines possible values for Test State.  State is derived from test status and sensor values
    /// during normal operation.
    /// </summary>
    public enum TestState
    {
        /// <summary>
        /// Represents the initialize state of DEF Accuracy Test, ready to send start command
        /// </summary>
        Initialize = 0,

        /// <summary>
        /// Represents the precondition state of DEF Accuracy Test,
        /// </summary>        
        Precondition,
        
        /// <summary>
        /// Represents the running state of DEF Accuracy Test, actively running a test preparing DEF doser for testing
        /// </summary>
        Running,

        /// <summary>
        /// Represents the stopped state when the DEF Accuracy Test is stopped
        /// </summary>
        Stopped,

        /// <summary>
        /// Represents state where DEF Accuracy Test failed to start or stop
        /// </summary>
        OperationFailed,

        /// <summary>
        /// Represents state where DEF Accuracy Test is not able to proceed the task
        /// </summary>
        InvalidAppState,

        /// <summary>
        /// Represents state where DEF Accuracy Test is not able to proceed the task because of invalid argument
        /// </summary>
        InvalidArguments
    }

    /// <summary>
    /// Enum that defines the possible values for the test status
    /// </summary>
    public enum TestStatus
    {
        /// <summary>
        /// Represents the inactive state of the DEF Accuracy Test
        /// </summary>
        Inactive = 0,

        /// <summary>
        /// Represents the active state of the DEF Accuracy Test
        /// </summary>
        Active,

        /// <summary>
        /// Represents the active fault state of the DEF Accuracy Test
        /// </summary>
        ActiveFault = 4,

        /// <summary>
        /// Represents the the doser lost pressure state of the DEF Accuracy Test
        /// </summary>
        DoserLostPressure = 12,

        /// <summary>
        /// Represents the priming state of the DEF Accuracy Test
        /// </summary>
        DoserPrimed = 11,

        /// <summary>
        /// Represents the purging state of the DEF Accuracy Test
        /// </summary>
        DoserPurging = 6,

        /// <summary>
        /// Represents the engine stopped state of the DEF Accuracy Test
        /// </summary>
        EngineStopped = 2,

        /// <summary>
        /// Represents the low tank level state of the DEF Accuracy Test
        /// </summary>
        LowTankLevel = 9,

        /// <summary>
        /// Represents the low tank temperature state of the DEF Accuracy Test
        /// </summary>
        LowTankTemperature = 7,

        /// <summary>
        /// Represents the precondition completed state of the DEF Accuracy Test
        /// </summary>
        PreconditioningCompleted = 15,

        /// <summary>
        /// Represents the retry limit reach state of the DEF Accuracy Test
        /// </summary>
        RetryLimitReached = 5,

        /// <summary>
        /// Represents the test completed state of the DEF Accuracy Test
        /// </summary>
        TestCompleted = 14,

        /// <summary>
        /// Represents the active dosing state of the DEF Accuracy Test
        /// </summary>
        DosingState = 13,

        /// <summary>
        /// Represents the test operation initiated state of the DEF Accuracy Test
        /// </summary>
        TestOperationInitiated = 99,

        /// <summary>
        /// Represents statuses that have been encountered that the test does not support,
        /// or arrive in unexpected sequence (for example, the test was stopped by some external factor
        /// during precondition.)
        /// </summary>
        Unknown = 255,
    }

    #endregion
}
