/*
 * Declares the contract a leak test's logic offers callers: starting and stopping the test,
 * support and simulator checks, parameter and display lookups, external file data, and events for
 * errors, monitor updates and test status.
 */
using System;
using Torlalor.INSITE.CNL.Common.Enums;
using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Events;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.CNL.Monitors;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.AdefSystemLeakTest
{
	public interface IAdefSystemLeakTestLogic
	{
		event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

		ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

		bool IsTestSupported();
		event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;
		/// <summary>
		/// Starting reports a TestStatusValue, while StopTest reports only a bool.
		/// </summary>
		TestStatusValue StartTest();
		bool StopTest();
		bool IsSimulatorConnection();
		string GetDisplayValue(string tokenId);
		ExternalFileData GetExternalFileData();
		event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;
		event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdatedWhileTestRunning;
	}
}
