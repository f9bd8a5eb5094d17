/*
 * Contract for the test screen: callers set titles, status text, grid rows, headers and combo
 * values through its methods. The view raises events to start or stop a test, load or unload the
 * page, set the model, initialize, and ask whether exit is allowed or a test is active.
 */
using System;

 namespace Torlalor.INSITE.HeaterControlTest
 {
   public interface ITestView
   {
     void UpdateStatusArea(string status);

     /// <summary>
     /// Takes header texts for the status, monitor and input areas and for the grids' name, value
     /// and unit columns.
     /// </summary>
     void InitializeUI(
       string statusHeader,
       string monitorsHeader,
       string inputHeader,
       string nameHeader,
       string valueHeader,
       string unitHeader);

     void SetTitle(string title);

     void SetSubtitle(string subTitle);

     /// <summary>
     /// The event returns nothing, so handlers answer through the FuncArgs they receive.
     /// </summary>
     event EventHandler<FuncArgs> CanExitRequested;

     event EventHandler<FuncArgs> TestActiveRequested;

     event EventHandler OnStartTest;

     event EventHandler OnStopTest;

     event EventHandler LoadUIPage;

     event EventHandler UnloadUIPage;

     event EventHandler<SetModelArgs> SetModel;

     event EventHandler<InitArgs> Initialize;

     int SelectedHeaterTestMode { get; }

     int SelectedCabinTestMode { get; }

     void PopulateMonitorGrid(int row, string displayName, string unit);

     void SetMonitorGridRowCount(int rowCount);

     void UpdateMonitorGridParameterValue(int row, string value);

     void UpdateGridHeader(string parameter, string value, string unit);

     void PopulateInputGrid(int row, string displayName);

     void SetComboValues(string comboboxValue1, string comboboxValue2);
   }
 }
