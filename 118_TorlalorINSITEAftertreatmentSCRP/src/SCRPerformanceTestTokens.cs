namespace Torlalor.INSITE.AftertreatmentSCRPerformanceTest
{
	/// <summary>
	/// Constant interface for all tokens used in this application
	/// </summary>
	internal static class SCRPerformanceTestTokens
	{
		/// <summary>
		/// All three tokens from here to the overall status token must be supported by INSITE
		/// before the test is offered.
		/// </summary>
		public const string AFTSCRPerformanceTestEnable = "16824865"; // Test Enable token
		public const string AFTSCRPerformanceTestUserSelectable = "16824877"; // UserSelect token
		public const string AFTSCRPerfTestStatus = "16824878"; // Test Overall Status token
		public const string AFTNOxOutTestStatus = "16796308"; // NOx Out Sensor Performance Status
		public const string AFTSCRCatalystPerfStatus = "16824879"; // Catalyst Performance Status
		public const string SCRPumpState = "16823953"; // SCR Pump State token
		public const string AFTInjectorStatus = "16805165"; // AFT DPF Cleaning Injector Status
		public const string AFTDPFSootLoad = "16805181"; // AFT DPF Soot load
		public const string AFTDPFIntakeTemperature = "16796704"; // AFT DPF Intake Temp
		public const string AFTIntakeNOx = "16820129"; // AFT Intake NOx
		public const string AFTSCROutletTemperature = "16817645"; // AFT SCR Outlet Temp
		public const string AFTSCRIntakeTemperature = "16817528"; // AFT SCR Intake Temp
		public const string AFTOutletNOx = "16820174"; // AFT Outlet NOx
		public const string AFTDOCIntakeTemperature = "16796087"; // AFT DOC Intake Temp
		public const string BarometricAirPressure = "16790569"; // AFT Barometric Air Pressure
		public const string ExhaustVolumetricFlowrate = "16823942"; // AFT Exhaust Volumetric Flowrate
		public const string OEMAmbientAirTemperature = "16783439"; // AFT OEM Ambient Air Temperature
		/// <summary>
		/// Unlike the other tokens, this one is an integer rather than a string.
		/// </summary>
		public const int TestStateToken = 16788037;
		public const string AFTNOxInTestStatus = "16825215";
		public const string EngineSerialNumber = "16785851";
		public const string ECMCode = "16777346";
		public const string EngineHours = "16777244";
		public const string EngineDistance = "16789270";
	}
}
