/*
 * Contract for the test's Windows Forms view: its events match the presenter's operations, and its
 * methods show status, titles, messages and progress.
 */
using System;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.AFTDPFDeepCleanRegenerationTest
{
	public interface IAFTDPFDeepCleanRegenerationTestView
	{
		/// <summary>
		/// These Func events let the view ask a subscriber for a yes or no answer.
		/// </summary>
		event Func<bool> ExecuteCallbackForCanExitTest;

		event Func<bool> ExecuteCallbackForIsTestActive;

		event Action OnStartTest;

		event Action OnStopTest;

		event Action LoadUIPage;

		event Action Unload;

		event Action<IAFTDPFDeepCleanRegenerationTestModel> SetModel;

		event Action<string, IErrorDisplay, object> OnInit;

		void UpdateStatusArea(string status);

		void InitializeUI(string statusHeader);

		void SetTitle(string title);

		void SetSubtitle(string subTitle);

		void DisplayCautionMessage(string cautionMessage, string cautionMessageHeader);

		/// <summary>
		/// Returns the DialogResult so the caller can act on the user's choice.
		/// </summary>
		DialogResult DisplayWarningMessage(string warningMessage, string warningHeader);

		void EnableProgressBar();

		void DisableProgressBar();
	}
}
