namespace Torlalor.INSITE.ASCRCatalystColdSoakOverride
{
    /// <summary>
    /// Error values the Feature can generate.
    /// </summary>
    public enum FeatureError
    {
        /// <summary>
        /// Zero is the default of the enum, so an unset error field reads as no error.
        /// </summary>
        None = 0,

        /// <summary>
        /// The feature's error codes start at 48000. Members after it take the following numbers
        /// implicitly, so inserting a member here renumbers every later code.
        /// </summary>
        FailedToReadParameterData = 48000,

        /// <summary>
        /// Implicitly 48001, one past the explicit value above.
        /// </summary>
        FailedToReadFeatureStatusEnum,
    }

    /// <summary>
    /// Values that represent the run state of the feature.
    /// </summary>
    public enum FeatureState
    {
        Precondition,
        Running,
        Stopped,
        OperationFailed,
        Failed
    }

    /// <summary>
    /// Mutually exclusive status values of the feature.
    /// </summary>
    public enum FeatureStatus
    {
        /// <summary>
        /// Implicit values run from 0 upward in declaration order, so reordering or inserting
        /// members changes the numbers of all later statuses.
        /// </summary>
        Inactive,
        Active,
        FeatureFailToComplete,
        FeatureComplete,

        ProhibitedInletTemperatureHigh,

        ProhibitedOutletTemperatureHigh,

        ProhibitedEngineStopped,

        ProhibitedFaultsActive,

        AbortCatalystDeltaHigh,

        AbortEngineStopped,

        AbortFaultsActive,

        /// <summary>
        /// Set explicitly to 255, so adding statuses before it never shifts its value.
        /// </summary>
        Unknown = 255
    }

    /// <summary>
    /// State of the Start/Stop button.
    /// </summary>
    public enum FeatureButton
    {
        /// <summary>
        /// Stop is 0 and so is the enum default.
        /// </summary>
        Stop,
        Start,
    }
    /// <summary>
    /// Tells which of the two run operations failed when the model raises ErrorOccurredInOperation.
    /// </summary>
    public enum RunOperationEventError
    {
        StartOperationFailed,
        StopOperationFailed
    }
}
