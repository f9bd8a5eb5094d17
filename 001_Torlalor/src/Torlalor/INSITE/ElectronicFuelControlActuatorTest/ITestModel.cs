using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.ElectronicFuelControlActuatorTest;

/// <summary>
/// The test's logic as the presenter uses it (ITestPresenter.SetModel names it; the part defines it
/// nowhere): it starts and stops the test on the ECM, keeps its state and reports the status, the
/// monitors and the errors through its events.
/// </summary>
public interface ITestModel
{
    /// <summary>
    /// Starts the Electronic Fuel Control Actuator test.
    /// </summary>
    TestState StartTest();

    /// <summary>
    /// Stops the Electronic Fuel Control Actuator test.
    /// </summary>
    TestState StopTest();

    /// <summary>
    /// The display name, unit and value of a monitored parameter.
    /// </summary>
    ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

    /// <summary>
    /// Reads the test status the ECM reports.
    /// </summary>
    TestStatus CheckTestStatus();

    /// <summary>
    /// Takes the monitor parameters the ECM supports.
    /// </summary>
    void SetMonitorParameters();

    /// <summary>
    /// Sets the test's state for the page that loads.
    /// </summary>
    void Load();

    event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

    /// <summary>
    /// A read or a stop that failed.
    /// </summary>
    event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

    /// <summary>
    /// A start that failed, or a monitor's read while the test runs.
    /// </summary>
    event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

    event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

    /// <summary>
    /// The monitor parameters the ECM supports: the rows of the monitor grid.
    /// </summary>
    List<string> SupportedMonitorParametersList { get; }

    TestState CurrentTestState { get; }
}
