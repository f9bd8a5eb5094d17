/*
 * Tells subscribers whether a button should be disabled. True asks for disabling, and false for
 * the opposite state.
 */
using System;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
	public class ToggleButtonStateEventArgs : EventArgs
	{
		private bool _bIsDisable;

		public bool IsDisable
		{
			get
			{
				return _bIsDisable;
			}
			set
			{
				_bIsDisable = value;
			}
		}

		public ToggleButtonStateEventArgs(bool isDisable)
		{
			_bIsDisable = isDisable;
		}
	}
}
