using System;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.HPFSActuatorOverrideTest
{
    /// <summary>
    /// The test's page. It holds no logic: it shows what the presenter pushes in and reports the
    /// user's actions and its own life through its events.
    /// </summary>
    public interface IHPFSActuatorOverrideTestView
    {
        void SetTitle(string title);

        void SetSubtitle(string subTitle);

        void SetInstructions(string instructionsHeader, string instructions, string showButtonText);

        void InitializeUI(string statusHeader, string powerModeHeader, string monitorsHeader, string applyButtonText);

        /// <summary>
        /// The names of the power modes, in their order.
        /// </summary>
        void SetPowerModes(string[] powerModes);

        void UpdateStatusArea(string status);

        void PopulateMonitorGrid(int row, string displayName, string unit);

        void UpdateMonitorGridParameterValue(int row, string value);

        event Action<string, IErrorDisplay, object> OnInit;

        event Action<IHPFSActuatorOverrideTestModel> SetModel;

        event Action LoadUIPage;

        event Action OnStartTest;

        event Action OnStopTest;

        /// <summary>
        /// Apply: the position of the chosen power mode, -1 when none is chosen.
        /// </summary>
        event Action<int> OnApply;

        /// <summary>
        /// Show: the user asks for the precondition again.
        /// </summary>
        event Action OnShowPrecondition;

        event Action OnUnload;
    }
}
