using System;
using Torlalor.INSITE.CNL.Common;

namespace Torlalor.INSITE.AftertreatmentSCRPerformanceTest
{
    /// <summary>
    /// Class for application constants: monitoring, operation IDs
    /// </summary>
    internal static class SCRPerformanceTestConstants
    {
        /// <summary>
        /// Zero polling rate means the tokens are monitored without active polling.
        /// </summary>
        public const int MonitorPollingRate = 0; // just monitoring
        public const int MonitorUpdateRate = 1000; // in mS (1 second)

        public const int TestIsEnabled = 1; // monitor token value for whether test is enabled
        public const int OperationSuccess = 0; // successful operation
        /// <summary>
        /// This result is well above OperationSuccess (0), so it cannot be mistaken for success.
        /// </summary>
        public const int InvalidApplicationState = 0xFFFD; // operation result for invalid app state

        // constants for SCRPerformanceTest
        public const int OperationID = 0x57;
        /// <summary>
        /// Column and row indexes must match the grid layout; row 0 is the header row (HeaderRow).
        /// </summary>
        public const int NameColumnIndex = 0; // Index of table column for displaying parameter/monitor name
        public const int ValueColumnIndex = 1; // Index of table column for displaying actual data

        public const int UnitsColumnIndex = 2; 

        public const int AFTInjectorStatusRow = 1; // Index of table row displaying AFT Injector Status
        public const int AFTDPFSootLoadRow = 2; // Index of table row displaying AFT DPF Soot load
        public const int AFTDPFIntakeTemperatureRow = 3; // Index of table row displaying AFT DPF Intake Temperature
        public const int AFTIntakeNOxRow = 4; // Index of table row displaying AFT Intake NOx
        public const int AFTSCROutletTemperatureRow = 5; // Index of table row displaying AFT SCR Outlet Temperature
        public const int AFTSCRIntakeTemperatureRow = 6; // Index of table row displaying AFT SCR Intake Temperature
        public const int AFTOutletNOxRow = 7; // Index of table row displaying AFT Outlet NOx
        public const int AFTDOCIntakeTemperatureRow = 8; // Index of table row displaying AFT DOC Intake Temperature
        public const int BarometricAirPressureRow = 9; // Index of table row displaying Barometric Air Pressure
        public const int ExhaustVolumetricFlowrateRow = 10; // Index of table row displaying Exhaust Volumetric Flowrate
        public const int OEMAmbientAirTemperatureRow = 11; // Index of table row displaying OEM Ambient Air Temperature

        /// <summary>
        /// These values identify the sub-test kind and must stay distinct.
        /// </summary>
        public const int SCRPerformanceTest = 1;
        public const int NOxSensorPerformanceTest = 2;
        public const int SCRCatalystTest = 3;

        /// <summary>
        /// The limit tokens are kept as decimal strings because token lookups take string IDs.
        /// </summary>
        public const string ExhaustMassMinFlowRate = "16825447";   
        public const string ExhaustMassMaxFlowRate = "16825448"; 
        public const string BedTemperatureMin = "16825445"; 
        public const string BedTemperatureMax = "16825446"; 
        public const string EngineOutletNOxMin = "16825449";
        public const string EngineOutletNOxMax = "16825450";
        public const string DosingRateMin = "16825451";

        public const string Min = "0000";
        public const string Max = "1111";
        
        public const string AmbientTemperatureMinValue = "2222";

        public const string AmbientPressureMin = "16825452";
        public const string AmbientPressureMax = "16825454";
        public const string AmbientTemperatureMin = "16825453";
        public const int HeaderRow = 0;
        public const string hypen = "-";
        public const string backSlash = @"\";
        public const string Colon = ":";
        public const string Comma = ",";

        /// <summary>
        /// This path is relative; the caller supplies the root drive or folder.
        /// </summary>
        public const string TargetPath = "Torlalor_Inc\\CIC\\Export";
        public const string CSVFormat = ".csv";
        public const string CSVFilePrefix = "ASCRPT";

        public const string ASCRPfolderPath = @"Intelect\INSITE\Logs";

        public const int  AFTSCRPerformanceTestExtension = 5333;
    }

    /// <summary>
    /// Constant interface for class IDs in the INSITE system
    /// </summary>
    public static class Clsids
    {
        #region public Class IDs
        public const string ConManWorker = "{052113AD-8285-4E41-83FA-66B61C7458DF}";
        #endregion public Class IDs

    }
}
