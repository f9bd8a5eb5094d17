using System;
namespace Torlalor.INSITE.ExtThrottleActuatorInstallCalibrateTest
{
    /// <summary>
    /// Enum to represent the test mode
    /// </summary>
    public enum TestMode
    {
        /// <summary>
        /// Install and Calibrate mirror InstallCalibrateInputArgument values 0 and 1, so a mode can
        /// be cast straight to the argument sent to the module.
        /// </summary>
        Install = 0,

        /// <summary>
        /// Keep this value equal to InstallCalibrateInputArgument.Calibrate; reordering either enum
        /// changes what the module receives.
        /// </summary>
        Calibrate = 1,

        /// <summary>
        /// Unknown sits far outside 0 and 1 so it never collides with a mode the module accepts.
        /// </summary>
        Unknown = 123

    }

    /// <summary>
    /// Enum to represent Test Status
    /// </summary>
    public enum TestStatus : int
    {
        /// <summary>
        /// Status values are the numbers read back from the module, so each member must keep its
        /// number even if members are reordered or renamed.
        /// </summary>
        Inactive = 0,
        Active = 1,
        /// <summary>
        /// InstallComplete and CalibrationComplete are not adjacent, so range checks over the
        /// numbers cannot stand for "test finished".
        /// </summary>
        InstallComplete = 2,
        Fail = 3,
        ECMProhibited = 4,
        CalibrationComplete = 5,
        /// <summary>
        /// InstallRequired pairs with the install pop-up message, since calibration depends on a
        /// completed install.
        /// </summary>
        InstallRequired = 6,
        /// <summary>
        /// Unknown is 255, outside the defined range 0 to 6, so a byte read that matches no status
        /// still maps to a named member.
        /// </summary>
        Unknown = 255,

        /// <summary>
        /// No status read yet: the presenter's own, outside the module's numbers.
        /// </summary>
        Created = -1
    }

    /// <summary>
    /// Enum represents the test errors
    /// </summary>
    public enum TestError : int
    {
        /// <summary>
        /// Error numbers are not contiguous; each one is a fixed code, so never renumber them to
        /// close the gaps.
        /// </summary>
        None = 0,
        FailedToReadParameterData = 48000,
        FailedToReadTestStatusEnum = 48001,
        /// <summary>
        /// StopOperationFailed sits in a separate range from the two read errors and must keep its
        /// own code.
        /// </summary>
        StopOperationFailed = 15047,

        /// <summary>
        /// The presenter's errors, numbered as the positions of their messages in its list.
        /// NullTestModel shares 0 with None: the presenter reports a missing model itself, by its
        /// message key, as no model can raise it.
        /// </summary>
        NullTestModel = 0,
        InvalidApplicationState = 1,
        UnknownTestFailure = 2,
        OperationOccuredError = 3,
        InvalidTestState = 4,
        InvalidStatusUpdate = 5
    }
    /// <summary>
    /// Enum to begin operation input argument
    /// </summary>
    internal enum StartStopInputArgument : int
    {
        /// <summary>
        /// Start value
        /// </summary>
        Start = 0,

        /// <summary>
        /// Stop value
        /// </summary>
        Stop = 1
    }

    /// <summary>
    /// Enum to install-calibrate input argument
    /// </summary>
    internal enum InstallCalibrateInputArgument : int
    {
        /// <summary>
        /// Install value
        /// </summary>
        Install = 0,

        /// <summary>
        /// Calibrate value
        /// </summary>
        Calibrate = 1

    }

    /// <summary>
    /// Enum that represents the different possible error when a step fails in a test
    /// </summary>
    public enum RunOperationEventError : int
    {
        /// Error got occured when starting operation
        StartOperationFailed = 0,

        /// The operation was refused for its input arguments
        InvalidArgs = 1,

        /// The operation ended without error
        None = -1
    }

    /// <summary>
    /// Enum that stores message IDs
    /// </summary>
    enum MessageIDs : int
    {
        /// <summary>
        /// Title message id
        /// </summary>
        Title = 1,

        /// <summary>
        /// Subtitle message id
        /// </summary>
        Subtitle = 2,

        /// <summary>
        /// Instructions message id
        /// </summary>
        Instructions = 3,

        /// <summary>
        /// Status inputs header message id
        /// </summary>
        StatusHeader = 4,

        /// <summary>
        /// Instructions inputs header message id
        /// </summary>
        InstructionsHeader = 5,

        /// <summary>
        /// Show button message id
        /// </summary>
        ShowButton = 6,

        /// <summary>
        /// Actuator installation message id
        /// </summary>
        ActiveInstall = 7,

        /// <summary>
        /// Actuator calibration message id
        /// </summary>
        ActiveCalibrate = 8,

        /// <summary>
        /// install complete message id
        /// </summary>
        InstallComplete = 9,

        /// <summary>
        /// Fail message id
        /// </summary>
        Fail = 10,

        ///ECM prohibited message
        ECMProhibited = 11,

        /// <summary>
        /// calibration complete message id
        /// </summary>
        CalibrationComplete = 12,

        /// <summary>
        /// install required message id
        /// </summary>
        InstallRequired = 13,

        ///TestStop message id
        TestStop = 14,

        ///Install pop up message
        InstallPopUp = 15,

        ///Calibrate pop up message
        CalibratePopUp = 16,

        /// Invalid app state
        InvalidAppState = 17,

        ///Invalid input args
        InvalidArgs = 18,

        ///Pop up header
        PopUpHeader = 19,

        ///Inputs header
        InputsHeader = 20,

        ///Install test mode
        InstallTestMode = 21,

        ///Calibrate test mode
        CalibrateTestMode = 22,

        ///Test mode header
        TestModeHeader = 23

    }

    /// <summary>
    /// Test state enum
    /// </summary>
    public enum TestState : int
    {
        /// <summary>
        /// Default state
        /// </summary>
        Initialize = 0,

        /// <summary>
        /// Precondition state
        /// </summary>
        PreCondition = 1,

        /// <summary>
        /// Stop state
        /// </summary>
        Stopped = 2,

        /// <summary>
        /// Operation failed state
        /// </summary>
        OperationFailed = 3,

        /// <summary>
        /// Invalid application state
        /// </summary>
        InvalidAppState = 4,

        /// <summary>
        /// Invalid input argument state
        /// </summary>
        InvalidArgs = 5,

        /// <summary>
        /// Running state
        /// </summary>
        Running = 6
    }
}
