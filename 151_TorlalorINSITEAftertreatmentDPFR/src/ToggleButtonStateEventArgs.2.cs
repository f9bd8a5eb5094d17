/*
 * Carries one flag, IsDisable, to the handlers of a toggle button state event. The constructor
 * copies it in, and the public setter lets it be changed afterwards.
 */
using System;
using System.Runtime.CompilerServices;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
	public class ToggleButtonStateEventArgs : EventArgs
	{
		private bool isDisableValue;

		public bool IsDisable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isDisableValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				isDisableValue = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ToggleButtonStateEventArgs(bool isDisable)
		{
			isDisableValue = isDisable;
		}
	}
}
