/*
 * Carries a TestError with an event; the presenter's OnErrorOccurred handler stores it, stops a
 * running test and shows it.
 */
using System;
using System.Runtime.CompilerServices;

namespace Torlalor.INSITE.AftertreatmentEngineOutNOxSensorTest
{
	public class ErrorOccurredEventArgs : EventArgs
	{
		/// <summary>
		/// The setter lets a handler replace the error after construction.
		/// </summary>
		private TestError _error;

		public TestError Error
		{
			get
			{
				return _error;
			}
			set
			{
				_error = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ErrorOccurredEventArgs(TestError error)
		{
			_error = error;
		}
	}
}
