/*
 * Keeps the numeric tokens the witness test uses to address its values, some typed as strings and
 * some as ints.
 */
namespace Torlalor.INSITE.AftertreatmentInducementWitnessTest;

internal static class TestTokens {
    /// <summary>
    /// These are strings, unlike the int tokens below, so using one where an int is expected needs
    /// parsing.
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
