namespace Torlalor.UpdateManager.Errors
{
	using System;

	/// <summary>
	/// <para>Indicates that the execution of executable that was started could not be completed.</para>
	/// </summary>
	public sealed class ExecutionNotCompleted : Exception
	{
		/// <summary>
		/// Creates a new instance of the <see cref="ExecutionNotCompleted"/> class.
		/// </summary>
		public ExecutionNotCompleted ()
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="ExecutionNotCompleted"/> class.
		/// </summary>
		/// <param name="message">The message to include in the exception.</param>
		public ExecutionNotCompleted (String message)
			: base (message)
		{
		}
	}
}
