/*
 * Holds the fixed numbers and strings shared by the fuel injector reset code: status codes
 * returned by the feature check, layout numbers, license identifiers, the parameter tokens written
 * to or read from the ECM, and COM class identifiers.
 */
namespace Torlalor.INSITE.FuelInjectorReset
{
    public static class FuelInjectorResetConstants
    {
        public const int OperationSuccess = 0;
        public const int InvalidApplicationState = 65533;
        public const int OperationCompleted = 2;
        public const int FeatureIsEnabled = 1;
        /// <summary>
        /// Passed as the last argument of the key-off message box call.
        /// </summary>
        public const int KeyMessageTime = 30;
        public const int ButtonSpacing = 50;
        public const int StartLocation = 10;
        public const int MaxInjectorsPerColumn = 6;
        public const string LicenseIdUserResetLogs = "FIR_AdvanceECMData";
        public const string LicenseIdPermitECMReset = "FIR_ECMPwd_PermitResets";
    }

    public static class FuelInjectorResetTokens
    {
        /// <summary>
        /// The same digits appear in the capability parameter name that IsFeatureSupported reads.
        /// </summary>
        public const string InjectorResetEnable = "16824632";
        public const string CylinderCutoutTestNumberOfCylinders = "16788878";
        public const string StartStop = "1040441";
        public const string OperationResponse = "1040454";
    }

    public static class CLSIDs
    {
        /// <summary>
        /// Shell Add-In CLSID
        /// </summary>
        public const string ShellAddInCLSId = "{4EA70356-74C3-4493-9E2B-AE26CD904318}";

        public const string ConManWorker = "{052113AD-8285-4E41-83FA-66B61C7458DF}";
    }
}
