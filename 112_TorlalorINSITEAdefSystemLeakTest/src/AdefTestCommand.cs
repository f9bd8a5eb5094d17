namespace Torlalor.INSITE.AdefSystemLeakTest
{
	/// <summary>
	/// The values of the test's start/stop command. Start is 0 and Stop is 1, so inserting a
	/// member above either would change its value.
	/// </summary>
	public enum AdefTestCommand
	{
		Start,
		Stop
	}

	public enum DoserState
	{
		Inactive,
		Off,
		Priming,
		Primed,
		Purging,
		WaitingToPurge,
		/// <summary>
		/// Members above take 0 to 5. This one stays at 15 whatever is inserted before it.
		/// </summary>
		DatalinkError = 15
	}
}
