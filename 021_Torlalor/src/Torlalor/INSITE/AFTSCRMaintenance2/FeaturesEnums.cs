namespace Torlalor.INSITE.AFTSCRMaintenance2
{
	public enum FeatureError
	{
		FailedToReadParameterData = 48000,
		IncorrectResponceError = 12043,
		FailedToReadFeatureStatusEnum = 48001,
	}
	public enum FeatureStatus
	{
		/// <summary>
		/// Implicitly 0, the default of an unset FeatureStatus. Values 1 to 7 and 9 have no member,
		/// so casting one of those numbers gives an unnamed status.
		/// </summary>
		Inactive,
		ProhibitedEngineRunning = 8,
		AFTIntakeNOxSensorReplacementComplete = 10,
		AFTDosingUnitReplacementComplete = 11,
		SCRCatalystReplacementComplete = 12,
		AFTOutletNOxSensorReplacementComplete = 13,
		ProhibitedSameComponentReplace = 14,
	}
	public enum ReplacementType
	{
		SCRCatalystReplacement = 5,
		/// <summary>
		/// Implicitly 6, and the next two members are 7 and 8, so inserting or reordering members
		/// here shifts those values.
		/// </summary>
		AftertreatmentDosingUnitReplacement,
		AftertreatmentOutletNoxSensorReplacement,
		AftertreatmentIntakeNoxSensorReplacement,
		/// <summary>
		/// Declared last but valued 0, so it is the default of an unset ReplacementType.
		/// </summary>
		None = 0,
	}
	public enum RunOperationEventError
	{
		/// <summary>
		/// Indicates a generic Failed To Start Operation error.
		/// </summary>
		StartOperationFailed,
		/// <summary>
		/// Indicates a generic Failed To Stop Operation.
		/// </summary>
		StopOperationFailed,
	}
}
