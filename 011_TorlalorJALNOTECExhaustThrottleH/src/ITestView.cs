/*
 * Declares the view as a set of events raised toward listeners, plus methods for setting title,
 * subtitle and status text.
 */
using System;
using Torlalor.JALNOTEC.CNL.Errors;

namespace Torlalor.JALNOTEC.ExhaustThrottleHysteresisTest
{
	public interface ITestView
	{
		/// <summary>
		/// With several subscribers, invoking a Func event returns only the last handler's result.
		/// </summary>
		event Func<bool> CanExitRequested;

		event Func<bool> TestActiveRequested;

		event Action OnStartTest;

		event Action OnStopTest;

		event Action LoadUIPage;

		event Action UnloadUIPage;

		event Action<ITestModel> SetModel;

		event Action<string, IErrorDisplay, object> Initialize;

		void UpdateStatusArea(string status);

		void InitializeUI(string statusHeader);

		void SetTitle(string title);

		void SetSubtitle(string subTitle);
	}
}
