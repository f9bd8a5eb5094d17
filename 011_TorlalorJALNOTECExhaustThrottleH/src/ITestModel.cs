/*
 * Declares the test model: start and stop calls that return a TestState, status checking, and
 * events for status, monitor, error and stop updates.
 */
using System;

namespace Torlalor.JALNOTEC.ExhaustThrottleHysteresisTest
{
	public interface ITestModel
	{
		string SupportedMonitorParameter { get; }
		TestStatus TestStatus { get; set; }
		TestState CurrentTestState { get; set; }
		bool ProhibitiveCondition { get; set; }

		/// <summary>
		/// Callers get the resulting state back from both calls.
		/// </summary>
		TestState StartTest();

		TestState StopTest();

		void SetMonitorParameters();

		TestStatus CheckTestStatus();

		event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;
		event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
		event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
		event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;
		event EventHandler TestStopped;
	}
}
