/*
 * Holds numeric token IDs, some as Int32 and some as decimal strings, for test control, history
 * logs, engine and aftertreatment parameters, and ECM and vehicle identification. Only constants
 * are declared, with no state or methods.
 */
namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer {
    using System;

    internal static class TestTokens {
        #region Public Constants

        public const string TestStatus = "16805168";
        public const string TestEnable = "16805166";
        public const string TestUserSelective = "16805170";
        public const Int32 TestStateToken = 16788037;
        public const Int32 AFTHistoryLogToken = 16803259;
        public const Int32 AFTDOCDHistoryLogToken = 16825949;
        public const Int32 ECMRunTime = 16777220;
        public const Int32 StartDocInletTemp = 16804571;
        public const Int32 MaxDPFOutTempDuring = 16804569;
        /// <summary>
        /// ECMRealTime has the same ID as Utilities.ECM_Real_Time_Token, which holds it as a
        /// string.
        /// </summary>
        public const Int32 ECMRealTime = 16786075;
        public const Int32 StartSootFillMonitor = 16805163;
        public const Int32 EndSootFillMonitor = 16805164;
        public const Int32 MaxDocOutTempDuring = 16804567;
        public const Int32 MaxDPFDeltaDuring = 16804568;
        public const Int32 AFTDOCDCalculationValue = 16825958;
        public const Int32 EGR_Valve_Position = 16790207;
        /// <summary>
        /// These catalyst and coolant IDs reappear below as strings under other names; change both
        /// forms together.
        /// </summary>
        public const Int32 Catalyst_Inlet_Temperature = 16796087;
        public const Int32 Catalyst_Outlet_Temperature = 16796704;
        public const Int32 Catalyst_Soot_Filter_Outlet_Temperature = 16796488;
        public const Int32 EGR_Valve_Pressure = 16790244;
        public const Int32 EGR_Orifice_Temperature = 16790341;
        public const Int32 Exhaust_Pressure2 = 16811448;
        public const Int32 Boost_Pressure = 16784707;
        public const Int32 VGT_Actuator_Position = 16788028;
        public const Int32 Turbocharger_Speed = 16784058;
        public const Int32 Instantaneous_Percent_Load = 16791186;
        public const Int32 Crankcase_Pressure = 16789519;
        public const Int32 Coolant_Temperature = 16781707;
        public const Int32 AFT_DPF_Outlet_Pressure_Sensor = 16823794;
        public const Int32 Engine_Speed = 16782467;
        public const Int32 Fan_Clutch_PWM_Duty_Cycle = 16781822;
        public const Int32 Battery_Voltage = 16788754;
        public const Int32 Catalyst_Soot_Filter_Delta_Pressure_ver2 = 16824019;

        public const string Aftertreatment_Injector_Status = "16805165";
        public const string Engine_Operating_State = "16791187";

        /// <summary>
        /// These four strings equal, in order, Catalyst_Soot_Filter_Outlet_Temperature,
        /// Catalyst_Outlet_Temperature, Catalyst_Inlet_Temperature and Coolant_Temperature.
        /// </summary>
        public const string AFT_DPF_Outlet_Temperature = "16796488";
        public const string AFT_DPF_Intake_Temperature = "16796704";
        public const string AFT_DOC_Intake_Temperature = "16796087";
        public const string Engine_Coolant_Temperature = "16781707";

        public const string SystemSerialNumber = "16785851";
        public const string ECMSerialNumber = "16782208";
        /// <summary>
        /// ECMPartNumber is a four-digit ID, unlike the eight-digit IDs around it.
        /// </summary>
        public const string ECMPartNumber = "4003";
        public const string ECMCode = "16777346";
        public const string CalibrationSoftwarePhase = "16785853";

        public const Int32 RTC_Enable = 16792743;
        /// <summary>
        /// Vehicle unit number and customer name each have several IDs told apart only by the
        /// version and core in their names; the CoreI and Ver2 customer IDs here are four-digit
        /// values.
        /// </summary>
        public const Int32 VehicleUnitCoreITokenId = 1009;
        public const Int32 VehicleUnitNoVer1TokenId = 16785846;
        public const Int32 VehicleUnitNoVer2TokenId = 16824449;
        public const Int32 CustomerNameVer2TokenId = 1012;
        public const Int32 CustomerNameVer1CoreIITokenId = 16785834;
        public const Int32 CustomerNameVer2CoreIITokenId = 16824445;
        public const string Engine_Model = "16785850";
        public const Int32 Product_ID = 16777348;

        #endregion
    }
}
