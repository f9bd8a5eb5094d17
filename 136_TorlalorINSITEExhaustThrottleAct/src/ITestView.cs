/*
 * Contract for the test's view. Its events carry requests to listeners: start, stop, load, unload,
 * initialize, set model, and the exit and test-active checks that take FuncArgs. Its methods fill
 * the title, subtitle, status area and a row-indexed monitor grid with its header.
 */
namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
    public interface ITestView
    {
        event System.EventHandler<FuncArgs> CanExitRequested;
        event System.EventHandler<FuncArgs> TestActiveRequested;
        event System.EventHandler OnStartTest;
        event System.EventHandler OnStopTest;
        event System.EventHandler LoadUIPage;
        event System.EventHandler UnloadUIPage;
        event System.EventHandler<SetModelArgs> SetModel;
        event System.EventHandler<InitArgs> Initialize;
        void UpdateStatusArea(string status);
        void InitializeUI(string statusHeader, string monitorsHeader);
        void SetTitle(string title);
        void SetSubtitle(string subTitle);
        void PopulateMonitorGrid(int row, string displayName, string unit);
        void UpdateMonitorGridParameterValue(int row, string value);
        void SetMonitorGridRowCount(int rowCount);
        void UpdateGridHeader(string parameter, string value, string unit);
    }
}
