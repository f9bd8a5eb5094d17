/*
 * Declares the contract for an air-handling performance test screen split into model, view and
 * presenter, with the enums their members exchange. The view exposes events whose names match
 * presenter methods: OnStartTest/StartTest, OnStopTest/StopTest, LoadUIPage, UnloadUIPage/Unload,
 * SetModel and Initialize/Init. The model reports back through its own events and through
 * TestState and TestStatus values. MessageIDs holds numeric identifiers whose member names repeat
 * many members of the status enums, but with different numbers, so casting a status to MessageIDs
 * does not give the member of the same name.
 */
using System;
using System.Collections.Generic;
// The view's event arguments and the log structures are in the part's JALNOTEC namespace.
using Torlalor.JALNOTEC.AirHandlingPerformanceTest;

namespace Torlalor.INSITE.AirHandlingPerformanceTest
{
    public partial interface ITestModel
    {
        List<string> SupportedMonitorParametersList { get; }
        TestStatus TestStatus { get; set; }
        TestState CurrentTestState { get; set; }

        void Load();
        void SetMonitorParameters();
        /// <summary>
        /// StartTest and StopTest return the resulting TestState, yet CurrentTestState also has a
        /// setter, so the state can be written from outside as well as returned by these calls.
        /// </summary>
        TestState StartTest();
        TestState StopTest();
        /// <summary>
        /// Parameter ids are strings here, but ints in GetParameterRawValue and IsReadBlocked.
        /// </summary>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);
        int GetParameterRawValue(int parameterId);
        string GetDisplayValue(string tokenId);
        TestStatus CheckTestStatus();
        RepairDecisionStatus ReadRepairDecisionResults();
        AbortReasonStatus ReadAbortReasonResults();
        string GetExternalFileName();
        /// <summary>
        /// The four log getters share one shape, an int-keyed dictionary of CSVFileParametersInfo,
        /// and MessageIDs has a matching APT check-log member for each, numbered 861 to 864.
        /// </summary>
        Dictionary<int, CSVFileParametersInfo> GetAPTRationalityCheckLogData();
        Dictionary<int, CSVFileParametersInfo> GetAPTBoostSystemCheckLogData();
        Dictionary<int, CSVFileParametersInfo> GetAPTEGRSystemCheckLogData();
        Dictionary<int, CSVFileParametersInfo> GetAPTExhaustSystemCheckLogData();
        List<ECMFaultInfo> GetECMFaultCodeData();
        bool IsSimulatorConnection();
        string GetCurrentToolVersion();
        bool IsReadBlocked(int parameterId);

        /// <summary>
        /// ErrorOccurredInOperation carries RunOperationEventArgs separately from the general
        /// ErrorOccurred, while TestStopped carries no data.
        /// </summary>
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;
        event EventHandler TestStopped;
    }

    public interface ITestPresenter
    {
        /// <summary>
        /// These return nothing, unlike the model's StartTest and StopTest, which return a
        /// TestState.
        /// </summary>
        void StartTest();
        void StopTest();
        /// <summary>
        /// The error display value and kernel are typed as plain object, so this signature does not
        /// check their types.
        /// </summary>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);
        void LoadUIPage();
        void SetModel(ITestModel testModel);
        void Unload();
    }

    public partial interface ITestView
    {
        event EventHandler<FuncArgs> CanExitRequested;
        event EventHandler<FuncArgs> TestActiveRequested;
        event EventHandler OnStartTest;
        event EventHandler OnStopTest;
        event EventHandler LoadUIPage;
        event EventHandler UnloadUIPage;
        event EventHandler<SetModelArgs> SetModel;
        event EventHandler<InitArgs> Initialize;

        void UpdateStatusArea(string status);
        void InitializeUI(string statusHeader, string monitorsHeader);
        void SetTitle(string title);
        void SetSubtitle(string subTitle);
        /// <summary>
        /// Row is the only link between this call, which sets a row's name and unit, and
        /// UpdateMonitorGridParameterValue, which writes that row's value; SetMonitorGridRowCount
        /// sets how many rows there are.
        /// </summary>
        void PopulateMonitorGrid(int row, string displayName, string unit);
        void UpdateMonitorGridParameterValue(int row, string value);
        void SetMonitorGridRowCount(int rowCount);
        void UpdateGridHeader(string parameter, string value, string unit);
        void ClosePopUpDialog();
        void DisplayPopUPMsgBox(string PopUpMsgBoxtitle, string PopUPWarningBoxText);
        void DisplayAbortResonPopup(string title, string text, string btn);
        void ShowKeyOffMessage();
    }

    /// <summary>
    /// Values 0 to 34 run in order with no gaps, and Unknown is 0xFF (255), well outside that
    /// range.
    /// </summary>
    public enum AbortReasonStatus
    {
        NoAbort = 0,
        ECMFaults = 1,
        ClutchBrake = 2,
        ParkingBrake = 3,
        Throttle = 4,
        Transmission = 5,
        PTO = 6,
        OEM = 7,
        VehicleSpeed = 8,
        EngineBrakes = 9,
        Governor = 10,
        EngineProtection = 11,
        AmbientTemperature = 12,
        AmbientPressure = 13,
        EngineSpeedError = 14,
        AftertreatmentTemperatureHigh = 15,
        KeyCycle = 16,
        DatalinkLost = 17,
        EGRAutozero = 18,
        SensorStatus = 19,
        EngineMisfire = 20,
        EngineRunning = 21,
        ActuatorAutozero = 22,
        CoolantTemperatureLow = 23,
        IntakeManifoldTemperature = 24,
        EngineShutdownRequest = 25,
        VGTDatalinkTimeout = 26,
        IntakeManifoldTemperatureStatus = 27,
        ExhaustPressureStatus = 28,
        CompressorInPressureTemperature = 29,
        EGROrificeTemperatureStatus = 30,
        CoolantTemperatureStatus = 31,
        ExhaustPressureHigh = 32,
        TurboSpeedSensor = 33,
        EngineNotRunning = 34,
        Unknown = 0xFF
    }

    /// <summary>
    /// Numbering starts at Title = 0x2EE (750), and each following implicit member adds one, so
    /// Subtitle is 751 and Time is 856.
    /// </summary>
    internal enum MessageIDs
    {
        Title = 0x2EE,
        Subtitle,
        Instructions,
        PopUPWarningBoxText,
        NotRunning,
        Complete,
        StartEngine,
        SpanCheck,
        SensorDither,
        SweepCheck,
        ConstantCheck,
        EGRCheck,
        BoostCheck,
        TestPass,
        EGRCooler,
        IntakeConnection,
        EGRLowFlow,
        ChargeErrorLow,
        BoostSensorHigh,
        Abort,
        EGRBypassStuck,
        EGRDeltaPressure,
        ChargeErrorHigh,
        IntakeRestriction,
        VGTLowExhaustPressure,
        VGTSpanFail,
        EGRValveGlobalPositionError,
        EGRRationalityFail,
        EGRBypassError,
        VGTPositionError,
        TurboSpeedStuck,
        ExhaustThrottleHighPressure,
        ExhaustThrottleLowPressure,
        EGRBypassLeak,
        TurboSpeedSensor,
        EGRValve,
        BoostLeak,
        ExhaustPressureHigh,
        NotAvailable,
        VGTHighExhaustPressure,
        BoostPressureStuck,
        ExhaustPressureStuck,
        EGRValveLeak,
        MAFSensorStuck,
        EGRHighFlow,
        ExhaustLeak,
        ExhaustThrottleSpanFail,
        ExhaustThrottlePositionError,
        MAFSensorLow,
        VGTStuck,
        VGTGlobalPositionError,
        DPFPressureHigh,
        MAFSensorHigh,
        MAFSensorError,
        BoostSensorLow,
        EGRValveSpanFail,
        IntakeAirThrottleSpanFail,
        ExhaustThrottleError,
        PTO,
        AmbientPressure,
        DatalinkLost,
        ActuatorAutozero,
        CompressorInPressureTemperature,
        ClutchBrake,
        Governor,
        NoAbort,
        EngineBrakes,
        AftertreatmentTemperatureHigh,
        IntakeManifoldTemperature,
        EGROrificeTemperatureStatus,
        /// <summary>
        /// ECMFaults is 820 here but 1 in AbortReasonStatus, which shows that same-named members do
        /// not line up numerically.
        /// </summary>
        ECMFaults,
        Throttle,
        Transmission,
        KeyCycle,
        SensorStatus,
        EngineMisfire,
        /// <summary>
        /// Both AbortReasonStatus and RepairDecisionStatus have ExhaustPressureHigh and
        /// TurboSpeedSensor, so this enum keeps the plain names at 787 and 784 and adds prefixed
        /// members: this one at 826 and AbortReasonTurboSpeedSensor at 842.
        /// </summary>
        AbortReasonExhaustPressureHigh,
        EngineNotRunning,
        VehicleSpeed,
        CoolantTemperatureLow,
        AmbientTemperature,
        EngineShutdownRequest,
        VGTDatalinkTimeout,
        IntakeManifoldTemperatureStatus,
        ExhaustPressureStatus,
        ParkingBrake,
        OEM,
        CoolantTemperatureStatus,
        EngineProtection,
        EngineSpeedError,
        EGRAutozero,
        EngineRunning,
        AbortReasonTurboSpeedSensor,
        InvalidArg,
        StatusHeader,
        InstructionsHeader,
        ShowButton,
        MonitorsHeader,
        ParameterName,
        Value,
        Unit,
        PopUPWarningBoxTitle,
        FaultCode,
        FaultCounts,
        FaultStatus,
        Date,
        Time,
        /// <summary>
        /// This member is set explicitly to 35, far below every other value, and the next member
        /// sets its own value.
        /// </summary>
        WarningInvalidApplication = 35,
        /// <summary>
        /// 0x361 is 865, which fills the one slot between APTExhaustSystemCheckLog (864) and
        /// VGTMinimumPosition (866).
        /// </summary>
        ReadOperationFailed = 0x361,
        /// <summary>
        /// The value 857 follows directly after Time (856), so FaultInactive through
        /// APTExhaustSystemCheckLog take 858 to 864.
        /// </summary>
        FaultActive = 857,
        FaultInactive,
        CSVColumnValue,
        CSVColumnUnit,
        APTRationalityCheckLog,
        APTBoostSystemCheckLog,
        APTEGRSystemCheckLog,
        APTExhaustSystemCheckLog,
        /// <summary>
        /// From 866, the implicit run reaches EGREffectiveFlowArea6 at 900.
        /// </summary>
        VGTMinimumPosition = 866,
        VGTMaximumPosition,
        EGRMinimumPosition,
        EGRMaximumPosition,
        IntakeAirThrottleMinimumPosition,
        IntakeAirThrottleMaximumPosition,
        AverageAmbientAirPressureAverage,
        ExhaustPressureMaximumUnresponsiveTime,
        IntakePressureMaximumUnresponsiveTime,
        TurboSpeedMaximumUnresponsiveTime,
        EGRDifferentialPressureSpikeCounts,
        BoostChargeCumulativeError1,
        BoostChargeCumulativeError2,
        BoostChargeCumulativeError3,
        BoostChargeCumulativeError4,
        ExhaustPressureCumulativeError1,
        ExhaustPressureCumulativeError2,
        ExhaustPressureCumulativeError3,
        ExhaustPressureCumulativeError4,
        AverageIntakeRestriction,
        OpenNormalScalar,
        CloseNormalScalar,
        EGRChargeCumulativeError1,
        EGRChargeCumulativeError2,
        EGRChargeCumulativeError3,
        EGRChargeCumulativeError4,
        EGRChargeCumulativeError5,
        EGRChargeCumulativeError6,
        EGRChargeCumulativeError7,
        EGREffectiveFlowArea1,
        EGREffectiveFlowArea2,
        EGREffectiveFlowArea3,
        EGREffectiveFlowArea4,
        EGREffectiveFlowArea5,
        EGREffectiveFlowArea6,
        /// <summary>
        /// The explicit 941 breaks the run, so this member is not 901, and the members through
        /// ATPVGTMaximumPosition count on from it to 956.
        /// </summary>
        EGREffectiveFlowArea7 = 941,
        EGRCoolerEffectiveAverage,
        MaximumVGTExhaustPressure,
        MaximumVGTPosition,
        VGTExhaustPressureCumulativeError1,
        VGTExhaustPressureCumulativeError2,
        VGTExhaustPressureCumulativeError3,
        ATPExhaustPressureCumulativeError1,
        ExhaustPressurCumulativeError2,
        ATPExhaustPressureCumulativeError3,
        MaximumEGRDeltaPressure,
        MaximumVGTDeadbandCounts,
        MaximumVGTPositionVariations,
        MaximumExhaustPressureRise,
        MaximumExhaustPressureRisingTime,
        ATPVGTMaximumPosition,
        /// <summary>
        /// 0x4BC is 1212, which makes NA_Text 1213. BtnOK_Text = 0x3FE is 1022, and ToolVersion
        /// restarts at 286 with ToolTitle at 287; none of these collides with another member.
        /// </summary>
        CSSJobID = 0x4BC,
        NA_Text,
        BtnOK_Text = 0x3FE,
        ToolVersion = 286,
        ToolTitle
    }

    internal enum OperationInputArgument
    {
        Start,
        Stop
    }

    /// <summary>
    /// NotAvailable is 0 and the rest count up to TurboSpeedSensor at 43, with Unknown at 0xFF
    /// (255). TestPass is 1 here but 763 in MessageIDs.
    /// </summary>
    public enum RepairDecisionStatus
    {
        NotAvailable = 0,
        TestPass,
        EGRCooler,
        EGRValve,
        IntakeConnection,
        EGRDeltaPressure,
        EGRHighFlow,
        EGRLowFlow,
        ExhaustLeak,
        ChargeErrorHigh,
        ChargeErrorLow,
        BoostLeak,
        BoostSensorHigh,
        BoostSensorLow,
        IntakeRestriction,
        VGTPositionError,
        VGTLowExhaustPressure,
        VGTHighExhaustPressure,
        VGTStuck,
        VGTSpanFail,
        EGRValveSpanFail,
        IntakeAirThrottleSpanFail,
        BoostPressureStuck,
        ExhaustPressureStuck,
        TurboSpeedStuck,
        VGTGlobalPositionError,
        EGRValveGlobalPositionError,
        EGRRationalityFail,
        ExhaustPressureHigh,
        EGRValveLeak,
        DPFPressureHigh,
        ExhaustThrottleSpanFail,
        ExhaustThrottlePositionError,
        ExhaustThrottleHighPressure,
        ExhaustThrottleLowPressure,
        ExhaustThrottleError,
        MAFSensorStuck,
        MAFSensorHigh,
        MAFSensorLow,
        MAFSensorError,
        EGRBypassStuck,
        EGRBypassLeak,
        EGRBypassError,
        TurboSpeedSensor,
        Unknown = 0xFF
    }

    /// <summary>
    /// ReadOperationFailed is 1 here but 865 in MessageIDs.
    /// </summary>
    public enum RunOperationEventError
    {
        StartOperationFailed,
        ReadOperationFailed
    }

    /// <summary>
    /// 0xBB80 is 48000, so FailedToReadTestStatusEnum is 48001, and 0x3AC7 is 15047.
    /// </summary>
    public enum TestError
    {
        None = 0,
        FailedToReadParameterData = 0xBB80,
        FailedToReadTestStatusEnum,
        StopOperationFailed = 0x3AC7
    }

    /// <summary>
    /// Values run from Initialize at 0 to InvalidArg at 6, while MessageIDs.InvalidArg is 843.
    /// </summary>
    public enum TestState
    {
        Initialize,
        Precondition,
        Running,
        Stopped,
        OperationFailed,
        InvalidAppState,
        InvalidArg
    }

    /// <summary>
    /// BoostCheck (8) comes before EGRCheck (9) here. MessageIDs reverses that order, with EGRCheck
    /// at 761 and BoostCheck at 762. Unknown is 0xFF (255).
    /// </summary>
    public enum TestStatus
    {
        NotRunning,
        Complete,
        Abort,
        SpanCheck,
        StartEngine,
        SensorDither,
        SweepCheck,
        ConstantCheck,
        BoostCheck,
        EGRCheck,
        Unknown = 0xFF
    }
}
