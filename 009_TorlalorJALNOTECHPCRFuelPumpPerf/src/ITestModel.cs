/*
 * Declares what a test model offers its presenter: precondition, start and stop calls that each
 * report a TestState, lookups that turn monitor parameter IDs into display info, values and units,
 * log data retrieval by token, status checks, and events for status, monitor, error and stop
 * notifications.
 */
using Torlalor.JALNOTEC.CNL.Events;
using Torlalor.JALNOTEC.HPCRFuelPumpPerformanceTest.Helper;
using System;
using System.Collections.Generic;

namespace Torlalor.JALNOTEC.HPCRFuelPumpPerformanceTest
{
    public interface ITestModel
    {
        TestState CheckPrecondition();

        TestState StartTest(); 

        TestState StopTest();

        List<string> SupportedMonitorParametersList { get; }

        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        TestStatus TestStatus { get; set; }

        TestState CurrentTestState { get; set; }

        List<string> GetRawLogData(int logParameterToken);

        Dictionary<int, Helper.CSVFileParametersInfo> GetLogData(int TestLogToken);

        string GetDisplayValue(string tokenId);

        string GetParameterDisplayUnit(string parameterId);

        TestStatus CheckTestStatus();

        bool IsSimulatorConnection();

        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        event EventHandler TestStopped;
    }

    /// <summary>
    /// Codes are explicit and not consecutive; None is 0, so an unset TestError reads as no error.
    /// </summary>
    public enum TestError
    {      
        None = 0,
        FailedToReadParameterData = 48000,
        FailedToReadTestStatusEnum = 48001,
        StopOperationFailed = 15047,
    }
}
