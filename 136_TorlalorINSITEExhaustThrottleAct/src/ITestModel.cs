/*
 * Contract for the test's model. It starts and stops the test, reports the test status and state,
 * and resolves display info for monitor parameters. It also raises events for status changes,
 * errors, operation errors, monitor updates and test stop.
 */
namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
    public interface ITestModel
    {
        System.Collections.Generic.List<string> SupportedMonitorParametersList { get; }
        TestState StartTest();
        TestState StopTest();
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);
        TestStatusEnum CheckTestStatus();
        void SetMonitorParameters();
        void Load();
        event System.EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;
        event System.EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        event System.EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
        event System.EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;
        event System.EventHandler TestStopped;
        TestStatusEnum TestStatus { get; set; }
        TestState CurrentTestState { get; set; }
    }
}
