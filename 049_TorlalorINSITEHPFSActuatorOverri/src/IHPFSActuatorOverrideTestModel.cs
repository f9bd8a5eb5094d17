using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.HPFSActuatorOverrideTest
{
    /// <summary>
    /// The test's model: checks the precondition, starts and stops the high priority fan override
    /// on the ECM in the chosen power mode and follows the ECM meanwhile. Its events may come on a
    /// thread other than the page's.
    /// </summary>
    public interface IHPFSActuatorOverrideTestModel
    {
        event EventHandler<TestStatusUpdatedEventArgs> HPFSActuatorOverrideTestStatusUpdated;

        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        event EventHandler TestStopped;

        HPFSActuatorOverrideTestState CurrentTestState { get; }

        /// <summary>
        /// The tokens of the monitored parameters: the rows of the monitor grid.
        /// </summary>
        List<string> SupportedMonitorParametersList { get; }

        bool IsSimulatorConnection { get; }

        HPFSActuatorOverrideTestState CheckPrecondition();

        HPFSActuatorOverrideTestState StartTest();

        HPFSActuatorOverrideTestState StopTest();

        /// <summary>
        /// Chooses the power mode (0 low, 1 medium, 2 high); a running override takes it at once.
        /// </summary>
        void Apply(int selectedInputOption);

        /// <summary>
        /// Ends the thread that follows the running override, without stopping it on the ECM.
        /// </summary>
        void AbortSimulatorThread();

        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        string GetDisplayValue(string tokenId);

        /// <summary>
        /// Has the monitored parameters read from the ECM continually.
        /// </summary>
        void SetMonitorParameters();
    }
}
