using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System;

namespace Torlalor.INSITE.AftHydrocarbonDoserSysTest
{
    internal enum OperationInputArgument
    {
        Start,
        Stop
    }

    public interface ITestModel
    {
        TestState StartTest();
        TestState StopTest();
        TestStatusEnum CheckTestStatus();
        event EventHandler<TestStatusUpdatedEventArgs> TestStatusUpdated;
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;
        event EventHandler TestStopped;
        TestState CurrentTestState { get; }
    }

    public enum TestError
    {
        None,
        /// <summary>
        /// Explicit codes are reported as error numbers; None stays 0, so a default TestError means
        /// no error.
        /// </summary>
        FailedToReadParameterData = 48000,
        FailedToReadTestStatusEnum = 48001,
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
        InvalidArg
    }

    public enum TestStatusEnum
    {
        INACTIVE = 0,
        ACTIVE,
        TEST_FAILED,
        TEST_PASSED,
        ACTIVE_ECM_FAULTS,
        ENGINE_NOT_RUNNING = 6,
        /// <summary>
        /// Values 5 and 7 through 98 are not defined; a raw status outside the listed values casts
        /// to an undefined member rather than Unknown.
        /// </summary>
        _TEST_OPERATION_INITIATED = 99,
        /// <summary>
        /// 0xFF is 255, outside the range of the other codes.
        /// </summary>
        Unknown = 0xFF
    }
    public enum RunOperationEventError
    {
        StartOperationFailed,
        ReadOperationFailed,
    }
}
