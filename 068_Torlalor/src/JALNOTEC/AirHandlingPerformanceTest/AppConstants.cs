namespace Torlalor.JALNOTEC.AirHandlingPerformanceTest
{
	/// <summary>
	/// This structure is used to generate or get the info stored 
	/// in the CSV file.
	/// </summary>
	public struct CSVFileParametersInfo
	{
		#region Properties
		/// <summary>
		/// This property holds the parameter id
		/// </summary>
		public int ParameterId
		{
			// Being a struct, each copy holds its own fields, so a property set on a copy leaves
			// the original unchanged. A default instance has id 0 and null value and unit.
			get { return parameterId; }
			set { parameterId = value; }
		}

		/// <summary>
		/// This property holds the parameter value
		/// </summary>
		public string ParameterValue
		{
			get  { return parameterValue; }
			set { parameterValue = value; }
		}

		/// <summary>
		/// This property holds the parameter unit
		/// </summary>
		public string ParameterUnit
		{
			get { return parameterUnit; }
			set { parameterUnit = value; }
		}

		#endregion

		#region Fields
		/// <summary>
		/// This member variable holds the parameter id
		/// </summary>
		private int parameterId;
		/// <summary>
		/// This member variable holds the parameter value
		/// </summary>
		private string parameterValue;
		/// <summary>
		/// This member variable holds the parameter unit
		/// </summary>
		private string parameterUnit;
		#endregion
	}

	/// <summary>
	/// This structure is used to generate an collection which holds the information 
	/// about the number of faults available in the ECM
	/// </summary>
	public struct ECMFaultInfo
	{
		#region Properties
		/// <summary>
		/// This property holds the fault code value
		/// </summary>
		public string FaultCode
		{
			get { return faultCode; }
			set { faultCode = value; }
		}

		/// <summary>
		/// This property holds the fault counts value
		/// </summary>
		public string FaultCounts
		{
			get { return faultCounts; }
			set { faultCounts = value; }
		}

		/// <summary>
		/// This property holds the fault active status value
		/// </summary>
		public string FaultActive
		{
			get { return faultActive; }
			set { faultActive = value; }
		}

		#endregion Properties

		#region Fields

		/// <summary>
		/// Counts and active state are kept as strings, so they must be parsed before any numeric
		/// or true/false test. A default instance leaves all three null.
		/// </summary>
		private string faultCode;
		private string faultCounts;
		private string faultActive;
		#endregion Fields
	}
}
