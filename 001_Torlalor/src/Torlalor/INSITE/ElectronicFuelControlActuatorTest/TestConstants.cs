namespace Torlalor.INSITE.ElectronicFuelControlActuatorTest;

/// <summary>
/// Fixed numbers of the test: the monitor rates (ms), the operation and its answer, and the
/// monitor grid's layout.
/// </summary>
internal static class TestConstants
{
    public const int MonitorPollingRate = 0;
    public const int MonitorUpdateRate = 1000;

    public const int OperationSuccess = 0;

    /// <summary>
    /// The electronic fuel control actuator test operation (0x00010002); the contract names no id,
    /// so it carries the test's name.
    /// </summary>
    public const int OperationID = 0x00010002;

    public const int NameColumnIndex = 0;
    public const int ValueColumnIndex = 1;
    public const int UnitsColumnIndex = 2;

    /// <summary>
    /// Row 0 of the monitor grid holds the headers; the monitors follow from row 1.
    /// </summary>
    public const int HeaderRow = 0;
    public const int FirstMonitorRow = 1;

    /// <summary>
    /// Shown for a value that cannot be read, or a status the test does not name.
    /// </summary>
    public const string NotAvailable = "-";
}

/// <summary>
/// Controller parameter ids of the test, as strings for the data service and the monitors. The
/// contract names none: the test's own tokens carry its name in the sample metadata, in the part's
/// range 0x0001nnnn; the engine speed and the test state are 016's, the coolant temperature the
/// sample's.
/// </summary>
internal static class TestTokens
{
    /// <summary>
    /// The test's status (TestStatus).
    /// </summary>
    public const string TestStatus = "65537";

    /// <summary>
    /// The operation's argument: OperationInputArgument (0 start, 1 stop).
    /// </summary>
    public const int TestStateToken = 16788037;

    // Monitored parameters, in the rows of the monitor grid
    public const string EngineSpeed = "16782467";
    public const string CoolantTemperature = "1179650";
    public const string CommandedPosition = "65539";
    public const string ActuatorPosition = "65540";

    public static readonly string[] MonitorParameters = { EngineSpeed, CoolantTemperature, CommandedPosition, ActuatorPosition };
}
