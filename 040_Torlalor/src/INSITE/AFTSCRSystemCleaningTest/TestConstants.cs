/*
 * Holds the cleaning test's shared constants: selection indexes, grid positions and the parameter
 * IDs that the presenter compares against monitor and status reports. The IDs are strings because
 * OnECMMonitorUpdatedCallback switches on MonitorUpdatedEventArgs.ParameterId, so each must equal
 * the ID text the controller sends.
 */
namespace Torlalor.INSITE.AFTSCRSystemCleaningTest
{
  internal static class TestConstants
  {
    public const int MonitorUpdateRate = 0;
    public const int MonitorPollingRate = 0;

    public const int OperationSuccess = 0;
    public const int InvalidApplicationState = 65533;

    public const int OperationID = 212;

    public const int NameColumnIndex = 0;
    public const int ValueColumnIndex = 1;
    public const int UnitsColumnIndex = 2;

    public const int RoWOfCleaningMethod = 2;
    public const int RoWOfEngineSpeed = 1;
    public const int RoWOfEngineState = 3;
    public const int RoWOfMinimumTestTime = 4;
    public const int RowOfSCRTemperature = 5;
    public const int RoWOfIntakeTemp = 1;
    public const int RoWOfHydroCarbonPercent = 2;
    public const int RoWOfElapsedTime = 3;

    /// <summary>
    /// These indexes follow the order of the combo box filled in LoadUIPage, so StartTest compares
    /// the selected index directly against them. Reordering either side breaks the match.
    /// </summary>
    public const int Aftertreatment1 = 0;
    public const int Aftertreatment2 = 1;
    public const int Both = 2;

    // System variables/Internal Token
    public const string EngineSpeed = "16782467";
    /// <summary>
    /// In the monitor switch, an ID with no case label falls to default and is ignored.
    /// </summary>
    public const string AftertreatmentSCRIntakeTemperature = "16817528";
    public const string DesorbTimer = "16827712";
    public const string ModerateLoadingLevel = "16830159";
    public const string DecokeTimer = "16827714";
    public const string LowLoadingLevel = "16830333";

    // Test variables/Proprietary Parameter
    public const string CleaningMethod = "16827720";
    /// <summary>
    /// Do not confuse with a starting test.  This enables/disables cleaning...
    /// </summary>
    public const string CleaningEnable = "16827700";
    /// <summary>
    /// Same ID as TestTokens.TestUserSelective, so the two must change together.
    /// </summary>
    public const string CleaningUserSelectable = "16827721";
    public const string EngineState = "16827722";
    public const string TargetAftertreatmentSCRIntakeTemperature = "16827723";
    public const string ElapsedTestTime = "16827724";
    public const string MinimumTestTime = "16827725";
    // These two are EventIDs for Monitors
    public const string TestStatus = "16827731";
    public const string StartRemainingTime = "16830841";

  }
}
