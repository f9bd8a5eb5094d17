namespace Torlalor.UpdateManager.Errors
{
	using System;

	/// <summary>
	/// Indicates that no user is currently active.
	/// </summary>
	public sealed class NoActiveUserException : Exception
	{
		/// <summary>
		/// Creates a new instance of the <see cref="NoActiveUserException"/> class.
		/// </summary>
		public NoActiveUserException ()
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="NoActiveUserException"/> class.
		/// </summary>
		/// <param name="message">The message to include in the exception.</param>
		public NoActiveUserException (String message)
			: base (message)
		{
		}
	}
}
