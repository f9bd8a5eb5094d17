/*
 * Reports a test progress percentage to event handlers. It is read-only once built, because only
 * the constructor calls the private setter.
 */
using System;
using System.Runtime.CompilerServices;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
	public class TestPercentageUpdatedEventArgs : EventArgs
	{
		private int percentageValue;

		public int Percentage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return percentageValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				percentageValue = value;
			}
		}

		/// <summary>
		/// There is no range check, so 150 or -5 is stored as given.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TestPercentageUpdatedEventArgs(int percentage)
		{
			Percentage = percentage;
		}
	}
}
