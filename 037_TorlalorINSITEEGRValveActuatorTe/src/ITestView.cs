/*
 * Declares the view contract and the MessageIDs numbers. The view reports actions only by raising
 * its events. It receives output through its methods: title, subtitle, a status area and a monitor
 * grid addressed by row.
 */
using System;

namespace Torlalor.INSITE.EGRValveActuatorTest
{
    /// <summary>
    /// With no access modifier the enum is internal; its values are explicit and not in numeric
    /// order.
    /// </summary>
    enum MessageIDs
    {
        Title = 1921,
        Subtitle = 1922,
        Instructions = 1923,
        InvalidArg = 1924,
        StatusHeader = 4,
        MonitorsHeader = 213,
        InstructionsHeader = 5,
        ShowButton = 6,
        ParameterText = 210,
        ValueText = 211,
        UnitText = 212,
        Active = 1925,
        Inactive = 1926,
        FaultDetected = 1927,
        BatteryLow = 1928,
        TestPass = 1929,
        TestFailed = 1930,
        EngineSpeed = 1931,
        ToolVersion = 1932,
        NA_Text = 1751,
        CSSJobId = 1746,
        Date = 1747,
        Time = 1748,
        ToolTitle = 500
    }

    public interface ITestView
    {
        event EventHandler<FuncArgs> CanExitRequested;
        event EventHandler<FuncArgs> TestActiveRequested;
        event EventHandler OnStartTest;
        event EventHandler OnStopTest;
        event EventHandler LoadUIPage;
        event EventHandler UnloadUIPage;
        event EventHandler<SetModelArgs> SetModel;
        event EventHandler<InitArgs> Initialize;

        void UpdateStatusArea(string status);
        void InitializeUI(string statusHeader, string monitorsHeader);
        void SetTitle(string title);
        void SetSubtitle(string subTitle);
        /// <summary>
        /// Takes a grid row index, as UpdateMonitorGridParameterValue does, while
        /// SetMonitorGridRowCount sets how many rows the grid has.
        /// </summary>
        void PopulateMonitorGrid(int row, string displayName, string unit);
        void UpdateMonitorGridParameterValue(int row, string value);
        void SetMonitorGridRowCount(int rowCount);
        void UpdateGridHeader(string parameter, string value, string unit);
    }
}
