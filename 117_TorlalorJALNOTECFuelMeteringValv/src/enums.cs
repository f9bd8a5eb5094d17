namespace Torlalor.JALNOTEC.FuelMeteringValveInjectorOverride
{
    /// <summary>
    /// Enumerated values for Test Status
    /// </summary>
    public enum TestStatus
    {
        /// <summary>Test status is inactive</summary>
        Inactive = 0,
        /// <summary>Test status is active</summary>
        Active = 1,
        /// <summary>Test status is abort ENGINE</summary>
        ABORT_ENGINE = 31,
        /// <summary>Test status is abort FUEL</summary>
        ABORT_FUEL = 32,
        /// <summary>Test status is abort I2CM</summary>
        ABORT_I2CM = 33,

    }

    /// <summary>
    /// Values are implicit (Start = 0, Stop = 1), so reordering the members changes their numbers.
    /// </summary>
    internal enum OperationInputArgument { Start, Stop };
    /// <summary>
    /// StartOperationFailed is implicitly 0, so a default or uninitialized value of this type reads
    /// as a start failure.
    /// </summary>
    public enum RunOperationEventError { StartOperationFailed, ReadOperationFailed };
    internal enum MessageIDs
    {
        /// <summary>
        /// IDs are not contiguous: most sit in 1901 to 1911, but a few use small numbers. Don't
        /// compute one ID from another by offset.
        /// </summary>
        Title = 1901, 
        Subtitle = 1902, 
        Instructions = 1903, 
        StatusHeader = 4,
        InjectorsHeader = 1911, 
        InstructionsHeader = 5, 
        ShowButton = 6,
        SelectButton = 1909,
        RestoreButton = 1910,
        /// <summary>
        /// Active comes before Inactive here, the reverse of TestStatus (Inactive = 0, Active = 1),
        /// so no fixed offset turns a TestStatus into one of these IDs.
        /// </summary>
        Active = 1904, 
        Inactive = 1905, 
        TestStatus3 = 1906, 
        TestStatus4 = 1907, 
        TestStatus5 = 1908
    };
    /// <summary>
    /// Submodel State
    /// </summary>
    public enum InjectorState
    {
        /// <summary>
        /// State of injector normal when SA is primary
        /// </summary>
        Normal = 1,
        /// <summary>
        /// State of injector when FMV Tool Override is primary
        /// </summary>
        ToolOverride = 2
    }
    /// <summary>
    /// The constant values used to define the error codes.
    /// </summary>
    public enum TestError
    {
        /// <summary>No errors occurred.</summary>
        None = 0,

        /// <summary>
        /// The presenter failed to read some parameter data for the display.
        /// </summary>
        FailedToReadParameterData = 48000,

        /// <summary>
        /// We failed to read data for operation status.
        /// </summary>
        FailedToReadTestStatusEnum = 48001,

        /// <summary>Failed to stop the operation.</summary>
        StopOperationFailed = 15047
    }

    /// <summary>
    /// Used by the test model to indicate the current state of the test.
    /// </summary>
    public enum TestState
    {
        /// <summary>Test initialize state</summary>
        Initialize = 0,
        /// <summary>Test precondition state</summary>
        Precondition = 1,
        /// <summary>Test running state</summary>
        Running = 2,
        /// <summary>Test stopped state</summary>
        Stopped = 3,
        /// <summary>Operation failed.</summary>
        OperationFailed = 4,
        /// <summary>Invalid application state.</summary>
        InvalidAppState = 5
    }
}
