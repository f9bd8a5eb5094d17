/*
 * Declares what a test model offers callers: support and precondition checks, start and stop,
 * simulator handling, display lookups, and events that push status, errors, monitor values and
 * stop notices out to subscribers.
 */
using System;
using System.Collections.Generic;
using Torlalor.INSITE.CNL.Common;

namespace Torlalor.INSITE.AftSCRSystemCleaningTest
{
    public interface ITestModel
    {
        bool IsTestSupported();
        void CheckPrecondition();
        void StartTest();
        void StopTest();
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);
        bool IsSimulatorConnection();
        void AbortSilmulatorThread();
        string GetDisplayValue(string tokenId);

        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;
        event EventHandler TestStopped;

        List<string> SupportedMonitorParametersList { get; }

        /// <summary>
        /// Both state properties have public setters, so any code holding the interface can
        /// overwrite them.
        /// </summary>
        TestStatus TestStatus { get; set; }
        TestState CurrentTestState { get; set; }
    }
}
