/*
 * Shared constants for the table-reset page: result codes, the status texts shown for the feature,
 * the English resource file name and fixed settings values.
 */
using System;

namespace Torlalor.INSITE.FuelOrTimingSystemTableReset
{
    public static class FuelOrTimingSystemTableResetConstants
    {
        public const Int32 OperationSuccess = 0;
        public const Int32 InvalidApplicationState = 0xFFFD;
        
        public const int OperationID = 91;
        public const string BasicToolSecurity = "Basic";
        public const int KeyMessageTime = 10;
        public const int MonitorPollingRate = 0;
        public const int MonitorUpdateRate = 0;

        public const string Active = "Active";
        public const string EngineSpeedDetected = "Engine Speed Detected";
        public const string VehicleSpeedDetected = "Vehicle Speed Detected";
        public const string ComponentResetComplete = "Component Reset Complete";
        /// <summary>
        /// The status the presenter writes to the view after an operation error, once monitoring
        /// has stopped.
        /// </summary>
        public const string Inactive = "Inactive";

        /// <summary>
        /// An error code equal to this makes the presenter show its own localized "reset failed"
        /// popup instead of looking the code up in the ECM error table.
        /// </summary>
        public const int IncorrectResponse = 12043;

        /// <summary>
        /// Passed with the injected string table to build the presenter's localized string
        /// provider.
        /// </summary>
        public const string ResourceFileName = "FuelOrTimingSystemTableResetResources_EN.xml";

        public const string blankString = "";
        public const int FailedToMonitor = 20;
    }
}
