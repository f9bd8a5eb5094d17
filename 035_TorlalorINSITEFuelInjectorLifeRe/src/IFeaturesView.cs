using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.FuelInjectorLifeReset
{
    /// <summary>
    /// The fuel injector life reset page: a grid of the injectors (a row an injector: its runtime,
    /// life remaining and status), the engine utilization and fault code type, the Apply and Send To
    /// ECM buttons and a status line.
    /// </summary>
    public interface IFeaturesView
    {
        event EventHandler ApplyButtonClick;

        event EventHandler SendToECMButtonClick;

        void SetTitle(string title, string instructions);

        void SetButtonText(string applyButtonText, string sendToECMButtonText);

        void SetInjectorGridHeadings(string[] headings);

        /// <summary>
        /// Adds the next injector's row, with the parameters its runtime and life remaining cells
        /// show.
        /// </summary>
        void AddInjectorRow(string injectorName, int runtimeParameterId, int lifeRemainingParameterId);

        void SetInjectorValues(int row, string runtime, string lifeRemaining);

        void SetInjectorStatus(int row, string status);

        /// <summary>
        /// The runtime and life remaining the row holds.
        /// </summary>
        string[] GetInjectorValues(int row);

        void SetSettingLabels(string engineUtilizationLabel, string faultCodeTypeLabel, IList<string> faultCodeTypes);

        void SetSettings(string engineUtilization, string faultCodeType);

        string EngineUtilization { get; }

        string FaultCodeType { get; }

        /// <summary>
        /// Points out a value that may not be taken (a grid cell, or row 0 the engine utilization)
        /// and tells why. The sender is the control still editing it, or null.
        /// </summary>
        void ShowInvalidInput(object sender, int row, int col, string message);

        void UpdateStatus(string status);
    }
}
