namespace Torlalor.UpdateManager.Errors
{
	using System;

	/// <summary>
	/// This exception is thrown when the Update Manager PushUI Service is not running.
	/// </summary>
	[Serializable]
	public class PushUINotRunningErrorException : ErrorException
	{
		/// <summary>
		/// Creates a new instance of the PushUINotRunningErrorException class.
		/// </summary>
		/// <param name="errorNumber">The error code.</param>
		public PushUINotRunningErrorException (Int32 errorNumber)
			: base (errorNumber)
		{
		}

		/// <summary>
		/// Creates a new instance of the PushUINotRunningErrorException class.
		/// </summary>
		/// <param name="error">The error enumeration constant.</param>
		public PushUINotRunningErrorException (Enum error)
			: base (error)
		{
		}
	}
}
