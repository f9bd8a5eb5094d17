namespace Torlalor.INSITE.ThermalManagementSystemManualDeaeration
{
    /// <summary>
    /// Values are message identifiers for localized text, so changing a number changes which text
    /// is shown rather than just renaming an entry.
    /// </summary>
    internal enum MessageIDs
    {
		// Localized Text for Thermal Management System Manual Deaeration Test
		Title = 1771,
		Subtitle = 1772,
		Instructions = 1773,
		/// <summary>
		/// These three use small hex values outside the 1771–1795 block of the other test texts, so
		/// keep them apart when renumbering that block.
		/// </summary>
		TestNotSupported = 0x0004,
		/// <summary>
		/// The header and grid texts continue from 1789 to 1794, after the MsgId block, with
		/// LimitTooltip at 1795.
		/// </summary>
		StatusHeader = 1789,
		InputsHeader = 1790,
		MonitorsHeader = 1791,
		InstructionsHeader = 0x0005,
		ShowButton = 0x0006,
		ParameterText = 1792,
		ValueText = 1793,
		UnitText = 1794,
		/// <summary>
		/// Member names carry one number series and values another: MsgId3724 maps to 1774, each
		/// next entry adding one up to MsgId3736 at 1786. Keep both series in step when adding
		/// entries.
		/// </summary>
		MsgId3724 = 1774,
		MsgId3725 = 1775,
		MsgId3726 = 1776,
		MsgId3727 = 1777,
		MsgId3728 = 1778,
		MsgId3729 = 1779,
		MsgId3730 = 1780,
		MsgId3731 = 1781,
		MsgId3732 = 1782,
		MsgId3733 = 1783,
		MsgId3734 = 1784,
		MsgId3735 = 1785,
		/// <summary>
		/// Entries 1787 and 1788 are not used here, and StatusHeader resumes at 1789.
		/// </summary>
		MsgId3736 = 1786,

		// Localized Text for operations
		ReadOperationFailed = 48000,

		// Localized Text for test error values		
		LimitTooltip = 1795
    }

	/// <summary>
	/// Test States
	/// </summary>
	public enum TestState
	{
		/// <summary>
		/// TestState Initialize
		/// </summary>
		Initialize,
		/// <summary>
		/// TestState Precondition
		/// </summary>
		Precondition,
		/// <summary>
		/// TestState Running
		/// </summary>  
		Running,
		/// <summary>
		/// TestState Stopped
		/// </summary>
		Stopped,
		/// <summary>
		/// TestState OperationFailed
		/// </summary>
		OperationFailed,
		/// <summary>
		/// TestState InvalidAppState
		/// </summary>
		InvalidAppState,
		/// <summary>
		/// TestState InvalidArg
		/// </summary>
		InvalidArg,
		/// <summary>
		/// TestState Idle: not running, as the presenter asks for it (GetTestState)
		/// </summary>
		Idle
	};

	/// <summary>
	/// Local test enum class
	/// </summary>
	public enum TestStatusEnum
	{   /// <summary>
		/// Test status not running
		/// </summary>
		NotRunning = 0,
		/// <summary>
		/// Test status running
		/// </summary>
		Running = 1,
		/// <summary>
		/// Test status at least one of ECM active fault code is present (On Abort:Status determines resulting operation Status is NotRunning) 
		/// </summary>
		ActiveFaultsProh = 2,
		/// <summary>
		/// Test status Same as above for Abort
		/// </summary>
		ActiveFaultsAbort = 3,
		/// <summary>
		/// Test status battery high-voltage contactor is Closed (EVMS_BattContCloseCmd) (On Abort:Status determines resulting operation Status is NotRunning)
		/// </summary>
		HighVolBatteryContactorClosedProh = 4,
		/// <summary>
		/// Test status Same as above for Abort
		/// </summary>
		HighVolBatteryContactorClosedAbort = 5,
		/// <summary>
		/// Test status PTT/Charger indication is Connected (Charger_PlugStatus) (On Abort:Status determines resulting operation Status is NotRunning)
		/// </summary>
		HighVolChargerConnectedProh = 6,
		/// <summary>
		/// Test status Same as above for Abort
		/// </summary>
		HighVolChargerConnectedAbort = 7,
		/// <summary>
		/// Test status Parking brake must be engaged during the test execution
		/// </summary>
		ParkingBrakeRelease = 8,
		/// <summary>
		/// Test status 20V low-voltage supply power is low (EVMS_20VSupplyPowerLowRqst) (On Abort:Status determines resulting operation Status is NotRunning)
		/// </summary>
		LowVolSupplyPowerLowProh = 9,
		/// <summary>
		/// Test status Same as above for Abort
		/// </summary>
		LowVolSupplyPowerLowAbort = 10,
		/// <summary>
		/// Test status error ParkingBrakeNotEngaged
		/// </summary>
		ParkingBrakeNotEngaged = 37,
		/// <summary>
		/// Test status error Unknown
		/// </summary>
		Unknown = 255
	};

	/// <summary>
	/// Test error enum class
	/// </summary>
	public enum TestError
	{
		/// <summary>
		/// Error None
		/// </summary>
		None = 0,
		/// <summary>
		/// Error Failed to read test status enum
		/// </summary>
		FailedToReadTestStatusEnum = 48001,
		/// <summary>
		/// Error Failed to read paramter data
		/// </summary>
		FailedToReadParameterData = 48000,
		/// <summary>
		/// Failed to stop operation error
		/// </summary>
		StopOperationFailed = 15047,
		/// <summary>
		/// Failed to start operation error (the part names no number for it: the one before the
		/// stop's)
		/// </summary>
		StartOperationFailed = 15046
	};

	/// <summary>
	/// Operation inputs
	/// </summary>
	internal enum OperationInputArgument
	{
		/// <summary>
		/// Start Operation
		/// </summary>
		Start = 0,
		/// <summary>
		/// Stop Operation
		/// </summary>
		Stop = 1
	};

	/// <summary>
	/// Operation error
	/// </summary>
	public enum RunOperationEventError
	{
		/// <summary>
		/// Error StartOperationFailed
		/// </summary>
		StartOperationFailed = 0,
		/// <summary>
		/// Error ReadOperationFailed
		/// </summary>
		ReadOperationFailed = 1
	};
}
