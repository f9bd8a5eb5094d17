/*
 * Groups the fixed status codes, grid row and column positions, enum IDs and message text used by
 * the witness test code as compile-time constants.
 */
namespace Torlalor.INSITE.AftertreatmentInducementWitnessTest;

internal static class TestConstants {
    public const int MonitorUpdateRate = 0;
    public const int OperationSuccess = 0;
    public const int InvalidApplicationState = 65533;
    public const int InvalidArg = 1;
    public const int OperationID = 187;
    public const int MonitorGridRowIndex = 0;
    /// <summary>
    /// Column positions 0, 1 and 2 hold a monitor row's name, value and units.
    /// </summary>
    public const int NameColumnIndex = 0;
    public const int ValueColumnIndex = 1;
    public const int UnitsColumnIndex = 2;
    /// <summary>
    /// These three rows start at 1, so they never coincide with MonitorGridRowIndex at 0.
    /// </summary>
    public const int RoWOfMonitorParamater1 = 1;
    public const int RoWOfMonitorParamater2 = 2;
    public const int RoWOfMonitorParamater3 = 3;
    public const string TimeLimitReached = "00:00:00";
    public const string TooltipMessage = "The selected Test Time cannot be greater than Maximum Test Time.";
    public const int InducementTypeEnumID = 1046;
    public const int InducementSeverityEnumID = 1047;
}
