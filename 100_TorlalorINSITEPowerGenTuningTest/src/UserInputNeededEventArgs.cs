/*
 * Event data that describes a Windows Forms message box for a handler to show: text, title, button
 * set and icon, all set by the constructor and readable or replaceable through plain properties.
 */
using System;
using Torlalor.INSITE.CNL.SpecialFeatures;

using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Torlalor.INSITE.PowerGenTuningTest
{
	public class UserInputNeededEventArgs : EventArgs
	{
		private string dialogText;

		private string dialogTitle;

		/// <summary>
		/// Picks which buttons the dialog offers, such as YesNo; this class has no member for the
		/// chosen answer.
		/// </summary>
		private MessageBoxButtons buttons;

		private MessageBoxIcon icon;

		public string DialogText
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return dialogText;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				dialogText = value;
			}
		}

		public string DialogTitle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return dialogTitle;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				dialogTitle = value;
			}
		}

		public MessageBoxButtons Buttons
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return buttons;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				buttons = value;
			}
		}

		public MessageBoxIcon Icon
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return icon;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				icon = value;
			}
		}

		/// <summary>
		/// Stores the four arguments unchanged with no null checks, so a handler may receive a null
		/// text or title.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UserInputNeededEventArgs(string dialogText, string dialogTitle, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			this.dialogText = dialogText;
			this.dialogTitle = dialogTitle;
			this.buttons = buttons;
			this.icon = icon;
		}
	}
}
