namespace Torlalor.INSITE.EtherInjectionTest
{
    /// <summary>
	/// Indexs for commands in ECM based operations
	/// </summary>
    internal enum OperationInputArgument
    {
        /// <summary>
        /// Start and Stop are used as indexes into ECM operation commands, so their order sets the
        /// index each one maps to; reordering or inserting a member ahead of them changes which
        /// command is sent.
        /// </summary>
        Start,
        Stop
    }

    /// <summary>
    /// Error states that can come from the model
    /// </summary>
    public enum TestError
    {
        None = 0,
        /// <summary>
        /// These numbers are error codes reported as they stand rather than a sequence; the
        /// read-status code sits one above the parameter-data code, so the declared order does not
        /// follow numeric order.
        /// </summary>
        FailedToReadTestStatusEnum = 48001,
        FailedToReadParameterData = 48000,
        StopOperationFailed = 15047
    }

    /// <summary>
    /// States that the test can be in
    /// </summary>
    public enum TestState
    {
        Initialize,
        Precondition,
        Running,
        Stopped,
        OperationFailed,
        InvalidAppState,
        InvalidArgs
    }

    /// <summary>
    /// Possible test status values defined by the values in the ECM Register
    /// </summary>
    public enum TestStatus
    {
          /// <summary>
          /// Each value must equal the number the ECM register reports for that status, so the
          /// numbers cannot be renumbered or reordered. Unknown is 255, the largest byte value, and
          /// lies well outside the 0 to 9 range of defined states.
          /// </summary>
          Not_Running = 0,
          Running = 1,
          Engine_Stopped = 2,
          System_Temperature_High = 3,
          Active_Fault = 4,
          High_Engine_Speed = 5,
          Low_Engine_Speed = 6,
          High_Torque_Request = 7,
          Timer = 8,
          Test_Complete = 9,
          Unknown = 255
    }

    /// <summary>
    /// IDs used for messages in INSITE text db
    /// </summary>
    public enum MessageIDs
    {
        /// <summary>
        /// These are lookup IDs in the INSITE text db, so each number has to match an existing
        /// entry; they are not a sequence. The title block runs 1600 to 1602, and the status
        /// messages follow from 1603 to 1613.
        /// </summary>
        Title = 1600,
        Subtitle = 1601,
        Instructions = 1602,
        TestNotSupported = 4,
        StatusHeader = 1453,
        ShowButtonOnInstructions = 1614,
        InstructionsHeader = 1303,
        ShowButton = 1456,
        ParameterText = 9,
        ValueText = 10,
        UnitText = 11,
        /// <summary>
        /// The status message IDs are not in TestStatus order; for example Running uses 1604 and
        /// Not_Running uses 1611. Pair each status with its message by name, not by offset.
        /// </summary>
        MsgId3498 = 1603,
        MsgId3499_Running = 1604,
        MsgId3500_Timer = 1605,
        MsgId3501_High_Torque_Request = 1606,
        MsgId3502_Active_Fault = 1607,
        MsgId3503_Engine_Stopped = 1608,
        MsgId3504_Low_Engine_Speed = 1609,
        MsgId3505_Test_Complete = 1610,
        MsgId3506_Not_Running = 1611,
        MsgId3507_High_Engine_Speed = 1612,
        MsgId3508_System_Temperature_High = 1613,
        Date = 1068,
        Time = 1059,
        CSSJobID = 1212,
        NA_Text = 1213,
        Test_Status = 1615
    }

    /// <summary>
    /// Arguments for RunOperation
    /// </summary>
    public enum RunOperationEventError
    {
        StartOperationFailed,
        ReadOperationFailed
    }
}
