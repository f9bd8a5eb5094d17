namespace Torlalor.INSITE.LambdaOffsetTableTest
{
    /// <summary>
    /// The parameters the model reads and writes by name: the engine speed, the multipoint
    /// injection adjustment enable (MNPAJEN) and the closed-loop lambda mode (C_AFMODE).
    /// </summary>
    internal static class Parameters
    {
        internal const string ENG_SPD = TestTokens.EngineSpeed_token;

        internal const string CEA_MAX_NPA_JENBLD = TestTokens.MNPAJEN_token;

        internal const string Control_AFMODE = TestTokens.C_AFMODE_token;

        /// <summary>C_AFMODE with closed-loop lambda enabled (0: disabled).</summary>
        internal const int ClosedLoopLambdaEnabled = 1;
    }
}
