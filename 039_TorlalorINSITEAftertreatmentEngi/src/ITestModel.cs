/*
 * Defines what a test model offers its callers. Events report status changes, errors, operation
 * failures, monitor updates and stopping. Settable properties hold the test status, test state and
 * monitor service. Calls load the test, run and stop it, and read parameter values and the
 * connection.
 */
using System;
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.JALNOTEC.AftertreatmentEngineOutNOxSensorTest;

namespace Torlalor.INSITE.AftertreatmentEngineOutNOxSensorTest
{
	public interface ITestModel
	{
		event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

		event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

		/// <summary>
		/// This event carries RunOperationEventArgs rather than ErrorOccurredEventArgs, so
		/// operation failures reach handlers with their own argument type.
		/// </summary>
		event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

		event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

		event EventHandler TestStopped;

		List<string> SupportedMonitorParametersList { get; }

		List<string> SupportedOutputParametersList { get; }

		TestStatus TestStatus { get; set; }

		TestState CurrentTestState { get; set; }

		IMonitorService MonitorService { get; set; }

		bool ErrorOccuredInStopOperationFlag { get; set; }

		void Load();

		void SetMonitorParameters();

		void SetOutputParameters();

		TestStatus CheckTestStatus();

		bool IsTISEnabled(int TISId);

		TestState StartTest();

		TestState StopTest();

		string GetParameterDisplayValue(string parameter);

		ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

		IArray InternalReadLogArray(string parameterID);

		bool CheckConnection();
	}
}
