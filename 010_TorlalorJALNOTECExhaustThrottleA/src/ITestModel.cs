/*
 * Declares the test model contract. Starting and stopping a test return the resulting TestState,
 * CheckTestStatus polls the status, and parameter IDs resolve to display info. Events report
 * status changes, errors, monitor updates and the test stopping.
 */
using System;
using System.Collections.Generic;

namespace Torlalor.JALNOTEC.ExhaustThrottleAutoZeroTest
{
    public interface ITestModel
    {
        void AddParametersToMonitorManager();

        TestState StartTest();
        TestState StopTest();

        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        TestStatus CheckTestStatus();

        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        string GetStatusParameterDisplayValue();

        event System.EventHandler TestStopped;

        List<string> SupportedMonitorParametersList { get; }

        /// <summary>
        /// Status and state both have setters, so anything holding the interface can overwrite
        /// them.
        /// </summary>
        TestStatus TestStatus { get; set; }

        TestState CurrentTestState { get; set; }
    }
}
