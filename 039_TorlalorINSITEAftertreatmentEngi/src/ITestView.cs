/*
 * Declares the view side. It has events the view raises for initialising, loading and unloading
 * the page, setting the model, starting and stopping, and queries about activity and exit. It also
 * has methods that fill the status area, subtitle, grid header and monitor grid rows, and that
 * show an information message.
 */
using System;
using System.Windows.Forms;

namespace Torlalor.INSITE.AftertreatmentEngineOutNOxSensorTest
{
    public interface ITestView
    {
        event EventHandler<InitArgs> Initialize;

        event EventHandler LoadUIPage;

        event EventHandler<SetModelArgs> SetModel;

        event EventHandler OnStartTest;

        event EventHandler OnStopTest;

        event EventHandler<FuncArgs> TestActiveRequested;

        event EventHandler<FuncArgs> CanExitRequested;

        event EventHandler UnloadUIPage;

        void UpdateStatusArea(string status);

        void InitializeUI(string statusHeader, string monitorsHeader);

        void SetSubtitle(string subTitle);

        void PopulateMonitorGrid(int row, string displayName, string unit);

        void UpdateMonitorGridParameterValue(int row, string value);

        void SetMonitorGridRowCount(int rowCount);

        void UpdateGridHeader(string parameter, string value, string unit);

        DialogResult DisplayInformationMessage(string InformationMsgContent, string InformationMsgTitle);
    }
}
