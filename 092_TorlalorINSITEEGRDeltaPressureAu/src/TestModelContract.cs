/*
 * Declares the shared test-model vocabulary: numeric error codes, lifecycle states returned by
 * start and stop calls, reported status codes, and the ITestModel contract, whose implementations
 * report status changes, errors, monitor updates and stopping through events rather than return
 * values.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace Torlalor.INSITE.EGRDeltaPressureAutoZeroTest
{
    public enum TestError
    {
        None,
        /// <summary>
        /// Later members count up from here, so FailedToReadTestStatusEnum is 48001, while
        /// StopOperationFailed sets its own code.
        /// </summary>
        FailedToReadParameterData = 48000,
        FailedToReadTestStatusEnum,
        StopOperationFailed = 15047
    }

    public enum TestState
    {
        Initialize,
        Precondition,
        Running,
        Stopped,
        OperationFailed,
        InvalidAppState,
        InvalidArgument
    }

    public enum TestStatus
    {
        /// <summary>
        /// Values are explicit and not in numeric order, so position in the list says nothing about
        /// the code.
        /// </summary>
        Inactive = 0,
        Active = 1,
        Passed = 21,
        Failed = 22,
        FaultConditionsDetected = 10,
        EngineSpeedDetected = 6,
        Unknown = 255
    }

    public enum RunOperationEventError
    {
        StartOperationFailed,
        ReadOperationFailed
    };

    internal enum OperationInputArgument
    {
        Start,
        Stop
    }

    public interface ITestModel
    {
        void Load();
        TestState StartTest();
        TestState StopTest();
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);
        string GetStatusParameterDisplayValue();
        TestStatus CheckTestStatus();
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;
        event EventHandler TestStopped;
        List<string> SupportedMonitorParametersList { get; }
        TestStatus TestStatus { get; set; }
        TestState CurrentTestState { get; set; }
    }
}
