/*
 * Declares the view contract. Its methods set the title, subtitle and status text and fill a
 * monitor grid row by row with names, units and values. Its events let the view ask for start,
 * stop, page load and unload, model binding, initialization, and exit or activity checks.
 */
using System;

namespace Torlalor.JALNOTEC.ExhaustThrottleAutoZeroTest
{
    public interface ITestView
    {
        void UpdateStatusArea(string status);

        void InitializeUI(string statusHeader, string monitorsHeader);

        void SetTitle(string title);

        void SetSubtitle(string subTitle);

        void PopulateMonitorGrid(int row, string displayName, string unit);

        void UpdateMonitorGridParameterValue(int row, string value);

        event EventHandler<FuncArgs> CanExitRequested;
        event EventHandler<FuncArgs> TestActiveRequested;

        event EventHandler OnStartTest;
        event EventHandler OnStopTest;

        event EventHandler LoadUIPage;
        event EventHandler UnloadUIPage;
        event EventHandler<SetModelArgs> SetModel;
        event EventHandler<InitArgs> Initialize;
        void SetMonitorGridRowCount(int rowCount);
        void UpdateGridHeader(string parameter, string value, string unit);
    }
}
