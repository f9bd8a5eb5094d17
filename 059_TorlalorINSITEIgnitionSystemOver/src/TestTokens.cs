namespace Torlalor.INSITE.IgnitionSystemOverrideTest
{
    /// <summary>
    /// Token Constants
    /// </summary>
    internal static class TestTokens
    {
        public const string TestStatus = "16834551";
        public const int TestStateToken = 16788037;
        public const string NumberOfIgnitionCoils = "16834618";
        public const int ISOTStateRequested = 16834619;
        public const int EngineSerialNumberToken = 16785851;

        //System Serial Number Used to Populate the Tracking log Fie Name
        public const int System_Serial_Number = 16785851;

        //ECM Code Used to Populate the PPID
        public const int ECM_Code = 16777346;

        // TotalRumTime used for the log file
        public const int Engine_Run_Time = 16777244;

        //Mileage used for the log file
        public const int Engine_Distance = 16789270;
    }
}
