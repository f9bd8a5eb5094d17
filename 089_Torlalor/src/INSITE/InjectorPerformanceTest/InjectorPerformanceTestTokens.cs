using Torlalor.INSITE.CNL.Common;

namespace Torlalor.INSITE.InjectorPerformanceTest
{
    /// <summary>
    /// Holds the Constants used by the Injector Performance Test.
    /// </summary>
    public static class InjectorPerformanceTestTokens
    {
        // Cnl Signals
        public const string InjectorPerformanceTestEnable = "16824980";
        /// <summary>
        /// Marks whether the test may be picked by the user, kept apart from the enable signal on
        /// the line above.
        /// </summary>
        public const string InjectorPerformanceTestUserSelectable = "16824981";
        public const string InjectorPerformanceTestStatus = "16825002";

        // Cnl Values (Input)
        public const string CylinderCutoutTestNumberOfCylinders = "16788878";
        /// <summary>
        /// Count of test points; the pressure, quantity and pressure drop arrays below are indexed
        /// per test point.
        /// </summary>
        public const string NumberofCylinderTestPoints = "16824988";

        // Input Values
        public const int StartStop = 16788037;
        /// <summary>
        /// Plain integer, not a token; it identifies the run operation passed along with the
        /// StartStop input.
        /// </summary>
        public const int runInjectorPerformanceOpID = 88;

        // Input Values
        public const string OperationResponse = "1040483";
        public const string EngineCoolantTemperature = "16781707";
        public const string EngineSpeed = "16782467";
        public const string FuelRailPressureCommanded = "16791005";

        // Output Values
        public const string IptServiceResult1ElementToken = "16824996";
        public const string IptServiceResult2ElementToken = "16824985";
        public const string IptServiceResult3ElementToken = "16824990";
        public const string IptServiceResult4ElementToken = "16824997";

        /// <summary>
        /// ECM Code
        /// </summary>
        public const string ECMCodeToken = "16777346";

        /// <summary>
        /// Engine Runtime 
        /// </summary>
        public const string EngineRuntimeToken = "16777244";

        /// <summary>
        /// Injector Barcode for cylinder 1
        /// </summary>
        public const string InjectorBarcodeCylinder1Token = "16801741";

        /// <summary>
        /// Injector Barcode for cylinder 2
        /// </summary>
        public const string InjectorBarcodeCylinder2Token = "16801742";

        /// <summary>
        /// Injector Barcode for cylinder 3
        /// </summary>
        public const string InjectorBarcodeCylinder3Token = "16801743";

        /// <summary>
        /// Injector Barcode for cylinder 4
        /// </summary>
        public const string InjectorBarcodeCylinder4Token = "16801744";

        /// <summary>
        /// Injector Barcode for cylinder 5
        /// </summary>
        public const string InjectorBarcodeCylinder5Token = "16801745";

        /// <summary>
        /// Injector Barcode for cylinder 6
        /// </summary>
        public const string InjectorBarcodeCylinder6Token = "16801746";

        /// <summary>
        /// ECM Serial Number
        /// </summary>
        public const string SystemSerialNumberToken = "16785851";

        /// <summary>
        /// Engine Total Distance
        /// </summary>
        public const string EngineDistanceToken = "16789270";

        /// <summary>
        /// Injector Performance Test SSM Output token
        /// </summary>
        public const int InjectorPerformanceTestServiceResultsArray = 16824983;

        /// <summary>
        /// Injector Performance Test SSM Output token
        /// sets the IptResultsPerformanceTestPointPressureArray 
        /// array point index token
        /// </summary>
        public const string InjectorPerformanceTestPointPressureArray = "16824986";


        // Output Trend Values
        /// <summary>
        /// Injector Performance Test SSM Output token
        /// sets the IptResultsPerformanceTestPointQuantityArray 
        /// array point index token
        /// </summary>
        public const string InjectorPerformanceTestPointQuantityArray = "16824989";

        /// <summary>
        /// High and low pressure drop limits take adjacent values with the high limit one above the
        /// low; keep each pair together when editing.
        /// </summary>
        public const string InjectorPerformanceTestPressureDropHighLimitArray = "16824995";

        public const string InjectorPerformanceTestPressureDropLowLimitArray = "16824994";
    
        /// <summary>
        /// Declared as int, like the service results array, while the other array tokens are
        /// strings, so callers use them differently.
        /// </summary>
        public const int InjectorPerformanceTestPointPressureDropArray = 16824993;
        // ISxG SnR arrays
        public const string FuelingAdaptionSnRCylinderFuelAdjBucket1Array = "16824764";
        /// <summary>
        /// Bucket arrays are numbered by name; the gap between their values means neither is
        /// derived from the other.
        /// </summary>
        public const string FuelingAdaptionSnRCylinderFuelAdjBucket2Array = "16824767";

        public const string LowFuelingAdaptionSnRHighFONCoefficients = "16824956";
        /// <summary>
        /// Each short value pairs with the eight digit token just above it; the short values run
        /// 122 to 127 and must stay matched to their tokens.
        /// </summary>
        public const string LowFuelingAdaptionSnRHighFONCoefficientsArray = "124";

        public const string LowFuelingAdaptionSnRLowFONCoefficients = "16824952";
        public const string LowFuelingAdaptionSnRLowFONCoefficientsArray = "122";

        public const string LowFuelingAdaptionSnRMidFONCoefficients = "16824955";
        public const string LowFuelingAdaptionSnRMidFONCoefficientsArray = "123";

        public const string LowFuelingAdaptionSnRFilteredResidual = "16824945";
        public const string LowFuelingAdaptionSnRFilteredResidualArray = "125";

        public const string MidFuelingAdaptionSnRFilteredResidual = "16824958";
        public const string MidFuelingAdaptionSnRFilteredResidualArray = "126";

        public const string HighFuelingAdaptionSnRFilteredResidual = "16824962";
        public const string HighFuelingAdaptionSnRFilteredResidualArray = "127";

        /// <summary>
        /// IPT Pressure Drop Element Token for pulser position 1.
        /// </summary>
        public const string IptPressureDrop1ElementToken = "16825028";

        /// <summary>
        /// IPT Pressure Drop Element Token for pulser position 2.
        /// </summary>
        public const string IptPressureDrop2ElementToken = "16824982";

        /// <summary>
        /// IPT Pressure Drop Element Token for pulser position 3.
        /// </summary>
        public const string IptPressureDrop3ElementToken = "16824984";

        /// <summary>
        /// IPT Pressure Drop Element Token for pulser position 4.
        /// </summary>
        public const string IptPressureDrop4ElementToken = "16824423";

        public const string CustomerNameToken = "16785834";

        /// <summary>
        /// Second customer name token, kept next to the first one.
        /// </summary>
        public const string CustomerNameTokenVer2 = "16824445";

        /// <summary>
        /// The FON curve limits and points take consecutive values counting down from 16826831 to
        /// 16826827 in declaration order.
        /// </summary>
        public const string FONCurveLowPressureLimitToken = "16826831";

        public const string FONCurveHighPressureLimitToken = "16826830";

        public const string FONPressureBasedDataPointsToken = "16826829";

        public const string FONLowPressureInjectorToken = "16826828";

        public const string FONHighPressureInjectorToken = "16826827";

        public const string LowFuelingPointsToken = "16826870";

        public const string LowOntimePointsToken = "16826879";

        public const string HighFuelingPointsToken = "16826877";

        public const string HighOntimePointsToken = "16826881";

        // Variable Data IPT Trending Tokens - closed loop
        public const string TrendingIPTTestPressure = "16833845";

        public const string TrendingIPTTestQuantity = "16833831";

        public const string TrendingIPTLowerLimit = "16833859";

        public const string TrendingIPTUpperLimit = "16833860";

        public const string TrendingIPTHighSlopePressure = "16833861";

        public const string TrendingIPTHighSlopePressureUpperLimit = "16833862";

        public const string TrendingIPTHighSlopePressureLowerLimit = "16833863";

        public const string TrendingIPTTargetFuelQuantity = "16833866";

        public const string TrendingIPTStartPressure = "16833867";

        // IPT Distributed Energy Release
        public const string TrendingIPTFEDUpperLimit = "16833864";

        public const string TrendingIPTFEDLowerLimit = "16833865";

        public const string TrendingIPTCylinderData = "16833868";

        public const string TrendingIPTMode = "16833843";

        public const string TrendingIPTType = "16833844";

        //Fault Code data
        public const int ECMFaults = 16786053;    
        public const int Faultcode = 16786048;
        public const int Faultcounts = 16786049;
        public const int FaultActive = 16786047;
    }
}
