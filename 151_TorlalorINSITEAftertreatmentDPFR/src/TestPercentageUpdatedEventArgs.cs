/*
 * Reports test progress to event subscribers. The percentage is fixed at construction because its
 * setter is private.
 */
using System;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
	public class TestPercentageUpdatedEventArgs : EventArgs
	{
		private int _intPercentage;

		public int Percentage
		{
			get
			{
				return _intPercentage;
			}
			private set
			{
				_intPercentage = value;
			}
		}

		/// <summary>
		/// The value is not clamped, so numbers below 0 or above 100 pass through as given.
		/// </summary>
		public TestPercentageUpdatedEventArgs(int percentage)
		{
			_intPercentage = percentage;
		}
	}
}
