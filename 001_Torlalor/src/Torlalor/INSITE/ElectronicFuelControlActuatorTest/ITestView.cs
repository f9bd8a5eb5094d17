/*
 * View contract the presenter writes to (title, subtitle, status area, grid header and monitor
 * grid) while the view raises events for lifecycle, model injection and start or stop requests.
 * Monitor grid cells are addressed by integer row index, with the row count set separately.
 */
using System;
using Torlalor.INSITE.CNL.Common;

#nullable enable
namespace Torlalor.INSITE.ElectronicFuelControlActuatorTest;

public interface ITestView
{
    void UpdateStatusArea(string? status);

  #nullable disable
    void InitializeUI(string statusHeader, string monitorsHeader);
#nullable enable
    void SetTitle(string title);

    void SetSubtitle(string subTitle);

    void PopulateMonitorGrid(int row, string displayName, string unit);

    void UpdateMonitorGridParameterValue(int row, string? value);

    /// <summary>
    /// These two requests carry FuncArgs, while the start, stop, load and unload events below use
    /// plain EventHandler.
    /// </summary>
    event EventHandler<FuncArgs>? CanExitRequested;

    event EventHandler<FuncArgs>? TestActiveRequested;

    event EventHandler? OnStartTest;

    event EventHandler? OnStopTest;

    event EventHandler? LoadUIPage;

    event EventHandler? UnloadUIPage;

    event EventHandler<SetModelArgs>? SetModel;

    event EventHandler<InitArgs>? Initialize;

    void SetMonitorGridRowCount(int rowCount);

    void UpdateGridHeader(string? parameter, string? value, string? unit);
}
