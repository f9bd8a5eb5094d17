/*
 * ECM parameter tokens kept as strings; the model converts them to int for ReadParameter.
 */
namespace Torlalor.INSITE.EngineStartStopOverride
{
    internal static class EngineStartStopOverrideTokens
    {
        // monitor parameter token
        public const string Hybrid_Eng_StartStop_Override_State = "16824570";        
        /// <summary>
        /// Read as seconds.
        /// </summary>
        public const string Engine_Running_Time_Remaining = "16824571";
        public const string EngineSpeed = "16782467";  
    }
}
