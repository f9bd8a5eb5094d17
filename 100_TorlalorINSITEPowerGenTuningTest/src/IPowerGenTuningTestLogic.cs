/*
 * Declares what a power-generation tuning test offers a Windows Forms front end: parameter lookup
 * by index or identifier, writing new values, starting and stopping the test, and events that
 * report status, monitor data, parameter updates, errors and requests for user input.
 */
using System;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Monitors;

namespace Torlalor.INSITE.PowerGenTuningTest
{
public interface IPowerGenTuningTestLogic
{
	bool CheckPreconditions();

	event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

	string GetDependencyTooltipMsg(int parameterIndex);

	string GetOriginalParameterValue(int parameterIndex);

	ParameterLimits GetParameterLimits(string parameterId);

	DialogResult LastUserInput
	{
		get;
		set;
	}

	event EventHandler<MonitorDataChangedEventArgs> MonitorDataChanged;

	void OnConnectionInterrupted();

	event EventHandler<ParameterUpdatedEventArgs> ParameterUpdated;

	ParameterDisplayInfo ReadParameterDisplayInfo(string parameterId);

	void StartTest();

	event EventHandler<StatusUpdatedEventArgs> StatusUpdated;

	bool StopTest();

	event EventHandler<UserInputNeededEventArgs> UserInputNeeded;

	void WriteParameters(string[] parameterValues);
}
}
