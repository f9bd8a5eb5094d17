using System;

namespace Torlalor.JALNOTEC.TorqueOverBoostOffsetTableTest
{
	/// <summary>
	/// Event arguments associated with an error occuring during testing.
	/// </summary>
	public class ErrorOccurredEventArgs : EventArgs
	{
		//	ErrorEvent Information
		private TestError m_error;
		/// <summary>
		/// The setter is public, so a handler can replace the error seen by subscribers that run
		/// after it.
		/// </summary>
		public TestError Error
		{
			get{ return m_error; }
			set{ m_error = value; }
		}

		/// <summary>
		/// Create an event arguments object associated with an error occuring during testing.
		/// </summary>
		/// <param name="error">Gets the test error associated with the event.</param>
		public ErrorOccurredEventArgs(TestError error)
		{
			// Stored as passed. A null error is not rejected.
			m_error = error;
		}
	}
}
