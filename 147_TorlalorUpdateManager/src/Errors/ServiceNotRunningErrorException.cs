namespace Torlalor.UpdateManager.Errors
{
	using System;

	/// <summary>
	/// This exception is thrown when the Update Manager Service is not running.
	/// </summary>
	[Serializable]
	public class ServiceNotRunningErrorException : ErrorException
	{
		/// <summary>
		/// Creates a new instance of the ServiceNotRunningErrorException class.
		/// </summary>
		/// <param name="errorNumber">The error code.</param>
		public ServiceNotRunningErrorException (Int32 errorNumber)
			: base (errorNumber)
		{
		}

		/// <summary>
		/// Creates a new instance of the ServiceNotRunningErrorException class.
		/// </summary>
		/// <param name="error">The error enumeration constant.</param>
		public ServiceNotRunningErrorException (Enum error)
			: base (error)
		{
		}
	}
}
