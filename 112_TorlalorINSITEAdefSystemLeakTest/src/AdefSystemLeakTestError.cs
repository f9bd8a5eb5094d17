namespace Torlalor.INSITE.AdefSystemLeakTest
{
	public enum AdefSystemLeakTestError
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
