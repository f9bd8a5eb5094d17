namespace Torlalor.INSITE.BatteryPackIsolationReset
{
	/// <summary>
	/// Defined errors for the feature.
	/// The values follow the INSITE error code convention for
	/// features (range 47-999-9999) and start at 48000.
	/// </summary>
	public enum FeatureError
	{
		/// <summary>
		/// When there is no error
		/// </summary>
		None = 0,
		/// <summary>
		/// When the parameter data cannot be read
		/// </summary>
		FailedToReadParameterData = 48000,

		/// <summary>
		/// When the feature status of feature enum cannot be read
		/// </summary>
		FailedToReadFeatureStatusEnum = 48001,
	}
}
