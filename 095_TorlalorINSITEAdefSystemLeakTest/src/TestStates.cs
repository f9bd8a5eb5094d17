using System.Resources;

namespace Torlalor.INSITE.AdefSystemLeakTestVer2
{
    /// <summary>
    /// A step of the test. Entering it sets the model's test state; the steps that act on the ECM
    /// run their operation.
    /// </summary>
    internal abstract class SystemState
    {
        public ITestModel TestModel { get; set; }

        protected abstract TestState State { get; }

        /// <param name="executeOperation">Whether the step runs its operation on the ECM.</param>
        public virtual void ExecuteState(bool executeOperation)
        {
            TestModel.CurrentTestState = State;
        }

        protected static ITestView View
        {
            get { return (ITestView)AddInViewCache.GetAddInView(TestConstants.ViewguidID); }
        }
    }

    /// <summary>
    /// The page opens: the test's status as the ECM reports it before the user acts.
    /// </summary>
    internal sealed class PreValidationState : SystemState
    {
        protected override TestState State => TestState.UserAndPretestValidation;

        public override void ExecuteState(bool executeOperation)
        {
            base.ExecuteState(executeOperation);
            StatusHelper.SetStatus(TestModel.CheckPreconditionStatus(), TestResources.ResourceManager);
        }
    }

    /// <summary>
    /// The test is supported: the user may start it.
    /// </summary>
    internal sealed class UserSelectionState : SystemState
    {
        protected override TestState State => TestState.Start;
    }

    /// <summary>
    /// Start was pressed: the DEF pressure and the preconditions are checked.
    /// </summary>
    internal sealed class SystemValidationState : SystemState
    {
        protected override TestState State => TestState.Precondition;
    }

    /// <summary>
    /// The checks passed: the test's operation starts it on the ECM.
    /// </summary>
    internal sealed class PreFillState : SystemState
    {
        protected override TestState State => TestState.Start;

        public override void ExecuteState(bool executeOperation)
        {
            base.ExecuteState(executeOperation);
            if (executeOperation)
            {
                TestModel.StartTest();
            }
        }
    }

    /// <summary>
    /// The ECM runs the test: the doser primes and fills while the timer runs.
    /// </summary>
    internal sealed class FillingState : SystemState
    {
        protected override TestState State => TestState.Running;
    }

    /// <summary>
    /// The ECM did not start the test.
    /// </summary>
    internal sealed class PostFillState : SystemState
    {
        protected override TestState State => TestState.OperationFailed;
    }

    /// <summary>
    /// The test ends: stopped on the ECM (when the operation is to run), and the page returns to
    /// its stopped state.
    /// </summary>
    internal sealed class ConclusionState : SystemState
    {
        protected override TestState State => TestState.Stopped;

        public override void ExecuteState(bool executeOperation)
        {
            TestModel.StopTest(executeOperation);
            View.TestCompleted();
        }
    }

    /// <summary>
    /// What the page shows of the system: the doser state and the test status last shown.
    /// </summary>
    internal static class SystemStateHelper
    {
        public static DoserState DoserStateInfo { get; set; }

        public static TestStatus TestStatusInfo { get; set; }
    }

    /// <summary>
    /// Shows the doser state in the monitor grid.
    /// </summary>
    internal static class DoserStateHelper
    {
        public static void SetDoserState(DoserState state, ResourceManager resources)
        {
            SystemStateHelper.DoserStateInfo = state;
            ((ITestView)AddInViewCache.GetAddInView(TestConstants.ViewguidID)).UpdateMonitorGridParameterValue(TestConstants.DoserStateRowIndex, resources.GetString(state.ToString()));
        }
    }

    /// <summary>
    /// Shows the test status in the status area, by the message for it.
    /// </summary>
    internal static class StatusHelper
    {
        public static void SetStatus(TestStatus status, ResourceManager resources)
        {
            SystemStateHelper.TestStatusInfo = status;
            ((ITestView)AddInViewCache.GetAddInView(TestConstants.ViewguidID)).UpdateStatusArea(resources.GetString(GetMessage(status).ToString()));
        }

        private static MessageIDs GetMessage(TestStatus status)
        {
            switch (status)
            {
                case TestStatus.INACTIVE: return MessageIDs.TestStopped;
                case TestStatus.ACTIVE: return MessageIDs.Priming;
                case TestStatus.ENGINE_RUNNING: return MessageIDs.EngineOnDuringTest;
                case TestStatus.ACTIVE_FAULT: return MessageIDs.ActiveFaultStatus;
                case TestStatus.RETRY_LIMIT_REACHED: return MessageIDs.RetryLimitReached;
                case TestStatus.DOSER_PURGING: return MessageIDs.Purging;
                case TestStatus.LOW_TANK_TMPTR: return MessageIDs.LowTemperatureDuringTest;
                case TestStatus.LOW_TANK_LEVEL: return MessageIDs.LowTankDuringTest;
                case TestStatus.DOSER_PRIME_TIMEOUT: return MessageIDs.FailedToPrimeStatus;
                case TestStatus.DOSER_PRIMED: return MessageIDs.Primed;
                case TestStatus.DOSER_LOST_PRESSURE: return MessageIDs.DoserLostPressure;
                case TestStatus.PUMP_VOLTAGE_LOW: return MessageIDs.PumpVoltageLow;
                case TestStatus.OperationFailed: return MessageIDs.InvalidApplicationState;
                case TestStatus.Fail: return MessageIDs.WarningInvalidApplication;
                case TestStatus.Queued: return MessageIDs.Priming;
                default: return MessageIDs.NAtext;
            }
        }
    }
}
