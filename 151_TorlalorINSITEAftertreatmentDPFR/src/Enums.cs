/*
 * Enumerations shared across the analyzer: the test's lifecycle states, graded parameter results,
 * numeric message ids, device-reported test status codes and error codes. Most members take
 * implicit values, so the order of declaration fixes their numbers.
 */
namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
    /// <summary>
    /// Type returned by StartTest and StopTest and held in CurrentTestState on ITestModel.
    /// </summary>
    public enum TestState
    {
        Initialize,
        Precondition,
        Running,
        Stopped,
        OperationFailed,
        InvalidAppState
    }

    public enum RunOperationEventError
    {
        StartOperationFailed,
        ReadOperationFailed
    }

    /// <summary>
    /// Numbering starts at 1, so default(TestResults) is 0 and matches no named member; Pass is 1,
    /// Inspect 2, Fail 3.
    /// </summary>
    public enum TestResults
    {
        Pass =1,
        Inspect,
        Fail,
        NotAvailable,
        Empty,
        Complete
      
    }

    /// <summary>
    /// Each member without a value is one more than the member before it: Title is 100, Subtitle
    /// 101, and the run continues to MsgId50 at 168. Inserting or reordering a member renumbers
    /// every later member in its run.
    /// </summary>
    public enum MessageIDs : int
     {
        Title = 100,
        Subtitle,
        Instructions,
        StatusHeader,
        InstructionsHeader,
        ShowButton,
        MsgId3,
        MsgId4,
        MsgId6,
        ECMProhibited,
        ECMFaults,
        EngineBrakesNotEngaged,
        TISComplete,
        ParkingBrake,
        Throttle,
        TransmissionInGear,
        PTO,
        OEMSensor,
        VehicleSpeed,
        RetarderRequest,
        AirHandling,
        Governor,
        EngineProtection,
        EngineWarmUp,
        ClutchBreak,
        MsgId7,
        MsgId8,
        MsgId12,
        WarningHeader,
        MsgId13,
        MsgId15,
        MsgId16,
        MsgId17,
        MsgId18,
        MsgId19,
        CompletedPercent,
        MsgId20,
        MsgId21,
        MsgId22,
        MsgId23,
        MsgId24,
        MsgId25,
        MsgId26,
        MsgId27,
        MsgId28,
        MsgId29,
        MsgId30,
        MsgId32,       
        MsgId34,
        MsgId35,
        MsgId36,
        MsgId37,
        MsgId38,
        MsgId39,
        MsgId42,
        MsgId43,
        MsgId44,
        MsgId45,
        LowSpace,
        ParameterReadFail,
        TestAbort,
        InsufficientRights,
        MsgId51,
        InvalidAppState,
        MsgId48,
        MsgId11,
        MsgId31,
        MsgId33,
        MsgId50,
        /// <summary>
        /// Explicit values restart the count: ResultPass 198, ResultInspect 199, ResultFail 200,
        /// DeltaPressureSpecParameter 201, DPFSpecificationParameter 202, MsgId14 203.
        /// </summary>
        ResultPass = 198,
        ResultInspect,
        ResultFail, 
        DeltaPressureSpecParameter,
        DPFSpecificationParameter,
        MsgId14,
        NotAvailable = 197,
        MsgIdActive = 205,
        AFTRegenHistoryTooFreqParam = 207,       
        /// <summary>
        /// MsgId53 is 209, so NameHeader is 210, and the run ends with PrintButtonHeader at 220.
        /// </summary>
        MsgId53 = 209,
        NameHeader,
        ValueHeader,
        UnitsHeader,
        MonitorHeader,
        MsgId55,
        DOCEfficiencyParameter,
        MsgId54,
        TestResultHeader,
        StatusMessageHeader,
        ResultHeader,
        PrintButtonHeader,
        PrintDateFormat = 425,
        PageFormat,
        PrinterNotAvailableTitle = 500,
        PrinterNotAvailableMessage,
        MsgID206 = 504,
        CSSJobID =1210,
        NA_Text=1211
     }

    /// <summary>
    /// Implicit values run from Inactive at 0 through EngineWarmUp at 16.
    /// </summary>
    public enum TestStatus
    {
        /// <summary>The test is not being performed.</summary>
        Inactive,

        /// <summary>The test is being performed on the device.</summary>
        Active,
        TISComplete,
        ECMFaults,
        ECMProhibited,
        ClutchOrServiceBrake,
        ParkingBrake,
        Throttle,
        TransmissionInGear,
        PTO,
        OEMSensor,
        VehicleSpeed,
        RetarderRequest,
        AirHandling,
        Governor,
        EngineProtection,
        EngineWarmUp,
        /// <summary>
        /// Jumps to 50, so DataLoggingComplete through TestStop take 51 to 54.
        /// </summary>
        EngineBrakesNotEngaged = 50,
        DataLoggingComplete,
        AnalyzingARA,
        TestCompleted,
        TestStop,
        Unknown = 255
    }

    /// <summary>
    /// FailedToReadTestStatusEnum follows FailedToReadParameterData as 48001, and
    /// StopOperationFailed is set on its own to 15047.
    /// </summary>
    public enum TestError
    {
        None,
        FailedToReadParameterData = 48000,
        FailedToReadTestStatusEnum,
        StopOperationFailed=15047
    }
}
