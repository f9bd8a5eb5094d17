/*
 * Declares what a test model offers its presenter: a precondition check, starting and stopping the
 * test, each returning a TestState, and parameter values for monitoring. Further results arrive
 * through events for status, errors, monitor updates, a stopped test and the progress bar.
 */
namespace Torlalor.INSITE.AFTCBPMatterSensorRegenerationTest
{
  using System;
  using System.Collections.Generic;
  using Torlalor.INSITE.CNL.Errors;
  using Torlalor.JALNOTEC.AFTCBPMatterSensorRegenerationTest;

  public interface ITestModel
  {
    TestState CheckPrecondition();

    TestState StartTest();

    TestState StopTest();

    void StopMonitoring();

    void StartMonitoring();

    ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

    string GetDisplayValue(string tokenId);

    TestStatus CheckTestStatus();

    event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;

    event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

    /// <summary>
    /// Uses RunOperationEventArgs, not ErrorOccurredEventArgs, so a handler of ErrorOccurred never
    /// receives these operation failures.
    /// </summary>
    event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

    event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

    event EventHandler TestStopped;

    event EventHandler ShowProgressBar;

    event EventHandler CloseProgressBar;

    List<string> SupportedMonitorParametersList { get; }

    /// <summary>
    /// Unlike SupportedMonitorParametersList these have setters, so a holder of the model can
    /// overwrite status and state directly.
    /// </summary>
    TestStatus TestStatus { get; set; }

    TestState CurrentTestState { get; set; }

    void StartStatusParameterMonitoring();

    void AddParametersToMonitorManager();

    /// <summary>
    /// The test's texts, looked up by the names of MessageIDs.
    /// </summary>
    Torlalor.JALNOTEC.CNL.Localization.ILocalizedStringProvider ResourceProvider { get; }

    /// <summary>
    /// Raises the connection manager's connection-lost calls to the model as events.
    /// </summary>
    Torlalor.JALNOTEC.CNL.Common.IConnectionLostEventsProxy ConnectionLostEventsProxy { get; }
  }
}
