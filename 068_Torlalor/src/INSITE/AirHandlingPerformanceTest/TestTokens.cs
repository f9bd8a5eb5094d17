/*
 * Holds the numeric identifiers the test code uses, all as compile-time constants inlined at each
 * use site. Some are typed as string and others as int, so each one must be used in the form it is
 * declared in. A string one can't be compared with an int without parsing or ToString. The class
 * is internal, so only this assembly can read them. Declaration order does not follow numeric
 * order, so no range or sequence may be inferred from position.
 */
namespace Torlalor.INSITE.AirHandlingPerformanceTest
{
	internal static class TestTokens
	{
		/// <summary>
		/// Within this class the name TestStatus means this string constant and hides the
		/// TestStatus type, so code here must qualify that type. Its value is one below
		/// RepairDecision, yet the two differ in type.
		/// </summary>
		public const string TestStatus = "16832048";

		public const int RepairDecision = 16832049;

		public const int AbortReason = 16832061;

		public const string EngineSpeed = "16782467";

		public const string ExhaustGasPressure = "16811448";

		public const string VGT_Actuator_Position = "16788028";

		public const string EGRValvePositionMeasured_PercentOpen = "16790207";

		public const string IntakeAirThrottlePosition = "16824091";

		/// <summary>
		/// Declared as int, unlike the string identifiers around it, so it can't be swapped in for
		/// them without conversion.
		/// </summary>
		public const int TestStateToken = 16788037;

		public const string EngineSerialNumber = "16785851";

		public const string ECMCode = "16777346";

		public const string EngineHours = "16777244";

		public const string EngineDistance = "16789270";

		public const string EGRDeltaPressureAutozeroOffset = "16832062";

		public const string EGRValvePositionOffset = "16832063";

		/// <summary>
		/// The integer identifiers declared after this log, up to the next log entry, are grouped
		/// with it by position only, not by any structure the compiler checks.
		/// </summary>
		public const int APTRationalityCheckLog = 16832064;

		public const int VGTMinimumPosition = 16832072;

		public const int VGTMaximumPosition = 16832073;

		public const int EGRMinimumPosition = 16832074;

		public const int EGRMaximumPosition = 16832075;

		public const int IntakeAirThrottleMinimumPosition = 16832076;

		public const int IntakeAirThrottleMaximumPosition = 16832077;

		public const int AverageAmbientAirPressureAverage = 16832078;

		public const int ExhaustPressureMaximumUnresponsiveTime = 16832079;

		public const int IntakePressureMaximumUnresponsiveTime = 16832080;

		public const int TurboSpeedMaximumUnresponsiveTime = 16832081;

		public const int EGRDifferentialPressureSpikeCounts = 16832082;

		/// <summary>
		/// Declaration order is not numeric order here: this log's value, 16832068, is below the
		/// values 16832072 to 16832082 of entries declared before it.
		/// </summary>
		public const int APTBoostSystemCheckLog = 16832068;

		public const int BoostChargeCumulativeError1 = 16832097;

		public const int BoostChargeCumulativeError2 = 16832098;

		public const int BoostChargeCumulativeError3 = 16832099;

		public const int BoostChargeCumulativeError4 = 16832100;

		public const int ExhaustPressureCumulativeError1 = 16832101;

		public const int ExhaustPressureCumulativeError2 = 16832102;

		public const int ExhaustPressureCumulativeError3 = 16832103;

		public const int ExhaustPressureCumulativeError4 = 16832104;

		public const int AverageIntakeRestriction = 16832105;

		/// <summary>
		/// Its value, 16832070, likewise sits below those of earlier entries; the block that
		/// follows runs from 16832106 up to 16832122.
		/// </summary>
		public const int APTEGRSystemCheckLog = 16832070;

		public const int OpenNormalScalar = 16832106;

		public const int CloseNormalScalar = 16832107;

		public const int EGRChargeCumulativeError1 = 16832108;

		public const int EGRChargeCumulativeError2 = 16832109;

		public const int EGRChargeCumulativeError3 = 16832110;

		public const int EGRChargeCumulativeError4 = 16832111;

		public const int EGRChargeCumulativeError5 = 16832112;

		public const int EGRChargeCumulativeError6 = 16832113;

		public const int EGRChargeCumulativeError7 = 16832114;

		public const int EGREffectiveFlowArea1 = 16832115;

		public const int EGREffectiveFlowArea2 = 16832116;

		public const int EGREffectiveFlowArea3 = 16832117;

		public const int EGREffectiveFlowArea4 = 16832118;

		public const int EGREffectiveFlowArea5 = 16832119;

		public const int EGREffectiveFlowArea6 = 16832120;

		public const int EGREffectiveFlowArea7 = 16832121;

		public const int EGRCoolerEffectiveAverage = 16832122;

		/// <summary>
		/// Its value is 16832066, below the values 16832083 to 16832096 of the entries declared
		/// after it.
		/// </summary>
		public const int APTExhaustSystemCheckLog = 16832066;

		public const int MaximumVGTExhaustPressure = 16832083;

		public const int MaximumVGTPosition = 16832084;

		public const int VGTExhaustPressureCumulativeError1 = 16832085;

		public const int VGTExhaustPressureCumulativeError2 = 16832086;

		public const int VGTExhaustPressureCumulativeError3 = 16832087;

		public const int ATPExhaustPressureCumulativeError1 = 16832088;

		public const int ExhaustPressurCumulativeError2 = 16832089;

		public const int ATPExhaustPressureCumulativeError3 = 16832090;

		public const int MaximumEGRDeltaPressure = 16832091;

		public const int MaximumVGTDeadbandCounts = 16832092;

		public const int MaximumVGTPositionVariations = 16832093;

		public const int MaximumExhaustPressureRise = 16832094;

		public const int MaximumExhaustPressureRisingTime = 16832095;

		public const int ATPVGTMaximumPosition = 16832096;

		/// <summary>
		/// Lies in a separate 167860xx range, apart from the 16832xxx values, with the three fault
		/// entries after it close by.
		/// </summary>
		public const int ECMFaults = 16786053;

		public const int Faultcode = 16786048;

		public const int Faultcounts = 16786049;

		public const int FaultActive = 16786047;
	}
}
