/*
 * Holds the shared literal values for the aftertreatment inducement witness tests: result codes,
 * grid positions, expected display strings, enumeration IDs and numeric tokens. It has no logic or
 * state of its own.
 */
namespace Torlalor.INSITE.AftertreatmentInducementWitnessTest
{
    internal static class TestConstants
    {
        public const int MonitorUpdateRate = 0;
        public const int OperationSuccess = 0;
        /// <summary>
        /// Written in hex, this equals 65533 in decimal.
        /// </summary>
        public const int InvalidApplicationState = 0xFFFD;
        public const int InvalidArg = 1;
        public const int OperationID = 187;
        public const int MonitorGridRowIndex = 0;
        /// <summary>
        /// The name, value and units cells are read by column index 0, 1 and 2 within a grid row.
        /// </summary>
        public const int NameColumnIndex = 0;
        public const int ValueColumnIndex = 1;
        public const int UnitsColumnIndex = 2;
        public const int RoWOfMonitorParamater1 = 1;
        public const int RoWOfMonitorParamater2 = 2;
        public const int RoWOfMonitorParamater3 = 3;
        /// <summary>
        /// A timer string in hours:minutes:seconds form, with every field at zero.
        /// </summary>
        public const string TimeLimitReached = "00:00:00";
        public const string TooltipMessage = "The selected Test Time cannot be greater than Maximum Test Time.";
        public const int InducementTypeEnumID = 1046;
        public const int InducementSeverityEnumID = 1047;
    }

    internal static class TestTokens
    {
        /// <summary>
        /// Some tokens are strings and others are ints, so each token must be compared with a value
        /// of the same type.
        /// </summary>
        public const string TestStatus = "16827604";
        public const string TestMaxDuration = "16827603";
        public const string TestTimer = "16827629";
        public const int TestStateToken = 16788037;
        public const int TestModeToken = 16827608;
        public const int TestTimeToken = 16827609;
        public const int InducementTypeToken = 16827606;
        public const int InducementSeverityToken = 16827607;
        public const int WitnessTestToolOptionToken = 16827610;
        public const string WitnessTestChannelElementToken = "16801693";
        public const string WitnessTestSeverityToken = "16802069";
    }
}
