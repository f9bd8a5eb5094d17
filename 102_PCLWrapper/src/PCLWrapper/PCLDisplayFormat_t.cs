namespace PCLWrapper
{
	/// <summary>
	/// How the native library says a number is shown; the number passes through as the library
	/// gives it (the code names none of them).
	/// </summary>
	public enum PCLDisplayFormat_t
	{
	}
}
