namespace Torlalor.INSITE.AFTCBPMatterSensorRegenerationTest
{
  using System;
  using System.Collections.Generic;
  using Torlalor.INSITE.CNL.Errors;

  /// <summary>
  /// Contract for the test logic; state queries return the resulting TestState rather than
  /// throwing.
  /// </summary>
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

    event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

    event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

    event EventHandler TestStopped;

    event EventHandler ShowProgressBar;

    event EventHandler CloseProgressBar;

    /// <summary>
    /// Monitor parameter IDs, used with GetParameterDisplayInfo.
    /// </summary>
    List<string> SupportedMonitorParametersList { get; }

    TestStatus TestStatus { get; set; }

    TestState CurrentTestState { get; set; }

    void StartStatusParameterMonitoring();

    void AddParametersToMonitorManager();
  }
}
