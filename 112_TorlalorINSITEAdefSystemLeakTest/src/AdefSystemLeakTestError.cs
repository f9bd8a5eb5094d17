namespace Torlalor.INSITE.AdefSystemLeakTest
{
	/// <summary>
	/// The test's error ids; the error objects the logic reports are AdefSystemLeakTestError.
	/// </summary>
	public enum AdefSystemLeakTestErrorId
	{
		/// <summary>
		/// The members that follow count up to 42003, so inserting one here renumbers the later
		/// codes.
		/// </summary>
		StopTestFailed = 42000,
		PageLoadFailed,
		FailedToReadParameterData,
		StartTestFailed,
		FailedToReadParameter = 48000
	}
}
