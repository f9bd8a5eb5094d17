using System;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using Torlalor.INSITE.CNL.Common;
using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.Insite.AftDEFDoserPumpManualOverrideTest
{
   /// <summary>
   /// Interface for the test user control.
   /// </summary>
   public interface ITestView
   {
      /// <summary>
      /// Update the text (header and value) in the status area of the view.
      /// </summary>
      /// <param name="status"></param>
      void UpdateStatusArea(string status);

      /// <summary>
      /// Initialize the view with all the label text.
      /// </summary>
      /// <param name="statusHeader"></param>
      /// <param name="monitorsHeader"></param>
      /// <param name="rButtonHeader"></param>
      /// <param name="radioButton1Text"></param>
      /// <param name="radioButton2Text"></param>
      /// <param name="radioButton3Text"></param>
      void InitializeUI(string statusHeader, string monitorsHeader, string rButtonHeader,
                        string radioButton1Text, string radioButton2Text, string radioButton3Text);

      /// <summary>
      /// Sets the title for the Test.
	  /// </summary>
      /// <param name="title"></param>
      void SetTitle(string title);

      /// <summary>
      /// Sets the subtitle for the Test.
      /// </summary>
      /// <param name="subTitle"></param>
      void SetSubtitle(string subTitle);

      /// <summary>
      /// Populates the monitor parameter names and units into the append monitor grid.
      /// </summary>
      /// <param name="row"></param>
      /// <param name="displayName"></param>
      /// <param name="unit"></param>
      void PopulateMonitorGrid(int row, string displayName, string unit);

      /// <summary>
      /// Updates the monitor parameter grid with the value for a specific parameter.
      /// </summary>
      /// <param name="row"></param>
      /// <param name="value"></param>
      void UpdateMonitorGridParameterValue(int row, string value);

      #region Events

      /// <summary>
      /// Asks whether the test can be exited.
      /// </summary>
      event EventHandler<FuncArgs> CanExitRequested;

      /// <summary>
      /// Indicates that test needs to be Active.
      /// </summary>
      event EventHandler<FuncArgs> TestActiveRequested;

      /// <summary>
      /// Triggers the StartTest event
      /// </summary>
      event EventHandler OnStartTest;

      /// <summary>
      /// Triggers when Stop Test event called.
      /// </summary>
      event EventHandler OnStopTest;

      /// <summary>
      /// Indicates that UI is loaded.
      /// </summary>
      event EventHandler LoadUIPage;

      /// <summary>
      /// Indicates that UI is Unloaded.
      /// </summary>
      event EventHandler UnloadUIPage;
	  
	  /// <summary>
      /// Sets the test model object necessary for the application.
      /// </summary>
      event EventHandler<SetModelArgs> SetModel;

      /// <summary>
      /// Initialization arguments
      /// </summary>
      event EventHandler<InitArgs> Initialize;
      #endregion

      /// <summary>
      /// Initialize the monitor grid with defined row count.
      /// </summary>
      /// <param name="rowCount">Defined Row Count.</param>
      void SetMonitorGridRowCount(int rowCount);

      /// <summary>
      /// Grid will be update using the values like parameter, value, Unit
      /// </summary>
      /// <param name="parameter"></param>
      /// <param name="value"></param>
      /// <param name="unit"></param>
      void UpdateGridHeader(string parameter, string value, string unit);


      /// <summary>
      /// Displays PopUp message in view when TestMode 'Post-SCR DSR' is selected and started.
      /// </summary>
      void Display_PostSCRDSR_Popup(string PopUpMsgBoxtitle,string PopUPWarningBoxText, string Btn_OK);

      /// <summary>
      /// Clear PopUp message in view when TestMode 'Post-SCR DSR' is completed, aborted or rejected.
      /// </summary>
       void Close_SCRPostDSR_Popup();

      /// <summary>
      /// Displays PopUp message in view when if engine is not in Running state.
      /// </summary>
      void Display_WaitEngRun_Popup(string PopUpMsgBoxtitle, string PopUPWarningBoxTex);

      /// <summary>
      /// Clear PopUp message in view when engine is ON and in Running state.
      /// </summary>
      void Close_WaitEngRun_Popup();

      /// <summary>
      /// Method to disable user input.
      /// </summary>
      void DisableInputArea();

      /// <summary>
      /// Method to enable user input.
      /// </summary>
      void EnableInputArea();

      /// <summary>
      /// Loads the test's panel under its menu name.
      /// </summary>
      void LoadTestVIPanel(string menuName);

      /// <summary>
      /// Starts the test when it does not run, else stops it.
      /// </summary>
      void ToggleButton();

      /// <summary>
      /// Tells the view whether the test runs.
      /// </summary>
      void SetTestInProgress(bool inProgress);

      /// <summary>
      /// Shows data received from the test in the status area.
      /// </summary>
      void UpdateReceivedData(int row, int column, string data);

      /// <summary>
      /// Shows a parameter's received data in its row of the monitor grid, from the value column on.
      /// </summary>
      void SetParameterReceivedList(int row, ref string[] data);

      /// <summary>
      /// Sets whether a test mode changed while the test runs is sent to the ECM.
      /// </summary>
      void SetReSendOperation(bool reSend);

   }

}
