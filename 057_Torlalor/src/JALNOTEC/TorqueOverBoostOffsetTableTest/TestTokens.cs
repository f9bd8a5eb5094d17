namespace Torlalor.JALNOTEC.TorqueOverBoostOffsetTableTest
{
    /// <summary>
    /// Controller parameter and command codes, kept as strings or ints depending on how each is
    /// passed.
    /// </summary>
    static class TestTokens
    {
    // ECM Tokens,
        public const string TestStatus      = "11111111";  // Binary
        /// <summary>
        /// Decimal text, unlike the binary-string tokens around it, so the two styles must not be
        /// mixed up when parsing.
        /// </summary>
        public const string TestEnable      = "30331";    // Integer - Decimal
        public const string TestUserSelective =   "0000000";//Binary

    //Parameter Tokens,

        public const int TestStateToken = 16788037;
        public const string SensedSupplyGasMethanePercent_token = "101049";
        public const string EngineSpeed_token = "101027";
        public const string KiloWattLoad_token = "199313";
        public const string IntakeManifoldPressure_Token = "1040525";
        public const string TorqueOverBoostCompensationUpperLimit_Token = "109154";
        public const string TorqueOverBoostCompensationLowerLimit_Token = "109155";
        public const string TorqueOverBoostCompensation_Token = "199324";

        /// <summary>
        /// Eight pressure breakpoints and two methane breakpoints, which makes sixteen offsets, one
        /// for each pair.
        /// </summary>
        public const string IntakeManifoldPressure1_token = "15911";
        public const string IntakeManifoldPressure2_token = "15912";
        public const string IntakeManifoldPressure3_token = "15913";
        public const string IntakeManifoldPressure4_token = "15914";
        public const string IntakeManifoldPressure5_token = "15915";
        public const string IntakeManifoldPressure6_token = "15916";
        public const string IntakeManifoldPressure7_token = "15917";
        public const string IntakeManifoldPressure8_token = "15918";
        public const string SupplyGasMethanePercent1_token = "15919";
        public const string SupplyGasMethanePercent2_token = "15920";
        /// <summary>
        /// The offset codes run in order from 15921 to 15936, so code number n is 15920 + n.
        /// </summary>
        public const string TorqueOverBoostOffset1_token = "15921";
        public const string TorqueOverBoostOffset2_token = "15922";
        public const string TorqueOverBoostOffset3_token = "15923";
        public const string TorqueOverBoostOffset4_token = "15924";
        public const string TorqueOverBoostOffset5_token = "15925";
        public const string TorqueOverBoostOffset6_token = "15926";
        public const string TorqueOverBoostOffset7_token = "15927";
        public const string TorqueOverBoostOffset8_token = "15928";
        public const string TorqueOverBoostOffset9_token = "15929";
        public const string TorqueOverBoostOffset10_token = "15930";
        public const string TorqueOverBoostOffset11_token = "15931";
        public const string TorqueOverBoostOffset12_token = "15932";
        public const string TorqueOverBoostOffset13_token = "15933";
        public const string TorqueOverBoostOffset14_token = "15934";
        public const string TorqueOverBoostOffset15_token = "15935";
        public const string TorqueOverBoostOffset16_token = "15936";
        /// <summary>
        /// The loop gain and manual offset codes come just before the pressure codes and are not
        /// part of the table series.
        /// </summary>
        public const string TorqueOverBoostLoopGain_token = "15909";
        public const string TorqueOverBoostManualOffset_token = "15910";
        public const string C_AFMNLD_token = "15627"; // Calibration, Constant Value For Average Fuel Methan Number Lookup Table Used To Calculate ActualFuelMethaneNumber;
        public const string AN_MNPEN_token = "15706"; // Adapt, Manual Methane Number To Use When FY_MnpEn And Calibration MnLGxTOB_Cfg_B.3 Are Set 
                                                      // Dynamically Set To AN_MNPEN_Manual_Meth_Num When Adapt AN_MnpEn Is Manually Enabled. This Value Must Be Set When Manual Override Is Used. 
        public const string C2MNPEN_token = "30333";  // 2nd Tier Test, Methane Number Enable; Used To Set Methane Number Enable 
        
        //Location Tokens
        public const int Run_Location_token = 110129;
        
        // EEPROM Command Tokens,
        public const int StateToken = 110092;
        /// <summary>
        /// Command value sent under StateToken to copy RAM into EEPROM. It is not a parameter code.
        /// </summary>
        public const int RAMToEEToken = 8;

        /// <summary>
        /// These limit codes are ints, while the matching table codes are strings.
        /// </summary>
        public const int IntakeParmMAxLimit = 15938;
        public const int SupplyGasMethaneMAxLimit = 15940;
    }
}
