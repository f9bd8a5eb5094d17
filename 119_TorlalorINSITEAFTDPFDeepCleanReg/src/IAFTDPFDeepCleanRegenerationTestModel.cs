/*
 * Contract for the test model: events report status updates, errors, monitor display changes and
 * test stop, while methods run precondition, support, start, stop and status checks that return
 * enum results.
 */
using System;
using Torlalor.INSITE.CNL.Events;
using System.Diagnostics.CodeAnalysis;

namespace Torlalor.INSITE.AFTDPFDeepCleanRegenerationTest
{
	public interface IAFTDPFDeepCleanRegenerationTestModel
	{
		event EventHandler<TestStatusUpdatedEventArgs> AFTDPFDeepCleanRegenerationTestStatusUpdated;

		event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

		/// <summary>
		/// This event uses RunOperationEventArgs, so run-operation failures arrive apart from
		/// general errors.
		/// </summary>
		event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

		event EventHandler<DisplayUpdatedEventArgs> MonitorUpdated;

		event EventHandler TestStopped;

		AFTDPFDeepCleanRegenerationTestState CheckPrecondition();

		/// <summary>
		/// Whether the ECM supports the test (its enable token).
		/// </summary>
		AFTDPFDeepCleanRegenerationTestSupport IsTestSupported();

		AFTDPFDeepCleanRegenerationTestState StartTest();

		AFTDPFDeepCleanRegenerationTestState StopTest();

		AFTDPFDeepCleanRegenerationTestStatus CheckTestStatus();

		AFTDPFDeepCleanRegenerationTestState CurrentTestState { get; set; }
		bool CheckConnection();
		string GetDisplayValue(string tokenId);
	}
}
