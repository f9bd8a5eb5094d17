namespace Torlalor.INSITE.FuelSystemPerformanceMonitor
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Interface for Fuel System Performance Monitor feature view.
    /// </summary>
    public interface IFSPMFeaturesView
    {
        /// <summary>
        /// To set main label.
        /// </summary>
        /// <param name="title">Main label name.</param>
        void SetTitle(string title);

        /// <summary>
        /// To set sub title label.
        /// </summary>
        /// <param name="subTitle">Sub title label name.</param>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// To set button labels.
        /// </summary>
        /// <param name="helpButtonText">Help button text.</param>
        /// <param name="exportButtonText">Export button text.</param>
        /// <param name="resetButtonText">Reset button text.</param>
        /// <param name="showButtonText">Show button text.</param>
        void SetButtonText(string helpButtonText, string exportButtonText, string resetButtonText, string showButtonText); 

        /// <summary>
        /// To set Instruction label.
        /// </summary>
        /// <param name="instruction">Instruction lable name.</param>
        /// <param name="instructionText">Instruction lable text.</param>
        void SetInstruction(string instruction, string instructionText);

        /// <summary>
        /// To Hide Instruction Box if it is offline file open after KeyOff.
        /// </summary>
        void HideInstructionBox();

        /// <summary>
        /// To change the state of the Reset Counters button.
        /// </summary>
        /// <param name="state">To enable/Disable reset Counter in KeyOff/KeyOn.</param>
        /// <becs requirement="BECS0079009"></becs>
        void ChangeResetBtnState(bool state);

        /// <summary>
        /// To change the appearance of the reset Performance Counter button.
        /// </summary>
        /// <param name="state">Enable/disable reset button fade.</param>
        void ChangeResetBtnFade(bool state);

        /// <summary>
        /// To change the state of the Show Status button.
        /// </summary>
        /// <param name="state">To enable/Disable show status in KeyOff/KeyOn.</param>
        /// <becs requirement="BECS0079102"></becs>
        void ChangeStatusState(bool state);

        /// <summary>
        /// To set status label.
        /// </summary>
        /// <param name="statusAreaTitle">Title to set.</param>
        /// <becs requirement="BECS0079116-100"></becs>
        void SetStatusTitle(string statusAreaTitle);

        /// <summary>
        /// To update status information in status area.
        /// </summary>
        /// <param name="status">Status information to be updated.</param>
        /// <becs requirement="BECS0079117"></becs>
        void UpdateStatusArea(string status);

        /// <summary>
        /// To Disable Export button Incase of Error
        /// </summary>
        void DisableExportButton();

        /// <summary>
        /// To set Engine Information Grid title and column heders.
        /// </summary>
        /// <param name="title">Grid title.</param>
        /// <param name="nameCol">Column - 1 heading.</param>
        /// <param name="valueCol">Column - 2 heading.</param>
        /// <becs requirement="BECS0079105-100"></becs>
        void SetEngineInformationGrid(string title, string nameCol, string valueCol);

        /// <summary>
        /// To set Performance monitor grid title and column heads.
        /// </summary>
        /// <param name="title">Grid title.</param>
        /// <param name="nameCol">Column - 1 heading.</param>
        /// <param name="valueCol">Column - 2 heading.</param>
        /// <becs requirement="BECS0079107-100"></becs>
        void SetPerformanceMonitorGrid(string title, string nameCol, string valueCol);

        /// <summary>
        /// To populate engine information grid.
        /// </summary>
        /// <param name="parameterData">Grid info.</param>
        /// <becs requirement="BECS0079105-200" />
        void PopulateEngineInformationGrid(Dictionary<string, string> parameterData);

        /// <summary>
        /// To populate performance monitor grid.
        /// </summary>
        /// <param name="parameterData">Grid info.</param>
        /// <becs requirement="BECS0079107-200" />
        void PopulatePerformanceMonitorGrid(Dictionary<string, string> parameterData);

        /// <summary>
        /// To disable UI.
        /// </summary>
        void DisableUI();

        /// <summary>
        /// Events that will be raised when presenter should load the UI.
        /// </summary>
        event EventHandler OnLoadUIPage;

        /// <summary>
        /// Events that will be raised when the presenter should Unload.
        /// </summary>
        event EventHandler OnUnload;

        /// <summary>
        /// Events that will be raised when the UI Panel is loading.
        /// </summary>
        event EventHandler<ModelArgs> SetModel;

        /// <summary>
        /// Events that will be raised to initialize the presenter and model.
        /// </summary>
        event EventHandler<InitArgs> OnInit;

        /// <summary>
        /// Display the given message.
        /// </summary>
        /// <param name="Message">message to display.</param>
        /// <param name="title">Title of message box.</param>
        void DisplayMessage(string Message, string title);

        /// <summary>
        /// Display the message: communication lost during a KeyOff.
        /// </summary>
        void ShowKeyOffMessage();
    }
}
