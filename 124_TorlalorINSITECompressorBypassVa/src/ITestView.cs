namespace Torlalor.INSITE.CompressorBypassValveOverrideTest
{
    using System;

    using Torlalor.INSITE.Kernel.SystemInterface.CNL;

    /// <summary>
    /// Defines required interactions with the Compressor Bypass Valve Override Test View.
    /// </summary>
    public interface ITestView
    {
        #region Methods

        /// <summary>
        /// Updates the details to the status area.
        /// </summary>
        /// <param name="status">Status to be updated.</param>
        void UpdateStatusArea(string status);

        /// <summary>
        /// Initializes the User Interface.
        /// </summary>
        /// <param name="statusHeader">Status header value.</param>
        /// <param name="inputGroupBoxHeader">Input GroupBox value.</param>
        void InitializeUI(string statusHeader, string inputGroupBoxHeader);

        /// <summary>
        /// Sets the title.
        /// </summary>
        /// <param name="title">Title name.</param>
        void SetTitle(string title);

        /// <summary>
        /// Sets the sub title.
        /// </summary>
        /// <param name="subTitle">Subtitle name.</param>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// Set Input Parameter.
        /// </summary>
        /// <param name="name">name of input parameter.</param>
        void SetInputParameterName(string name);

        /// <summary>
        /// Initializes the Input mode.
        /// </summary>
        /// <param name="displayName">Display Message.</param>
        void InitializeInputMode(string displayName);

        /// <summary>
        /// Enables or disables the comboBox.
        /// </summary>
        /// <param name="inputAreaComboxStatus">status of the parameter</param>
        void EnableComboBox(bool inputAreaComboxStatus);

        /// <summary>
        /// Shows a message of the test in the status area and adds it to the message list.
        /// </summary>
        /// <param name="message">The message; an empty one tells nothing.</param>
        void SetTestMessage(string message);

        /// <summary>
        /// Enables or disables the Start button.
        /// </summary>
        /// <param name="enabled">Whether it is enabled.</param>
        void SetStartButtonEnabledState(bool enabled);

        /// <summary>
        /// Enables or disables the Stop button.
        /// </summary>
        /// <param name="enabled">Whether it is enabled.</param>
        void SetStopButtonEnabledState(bool enabled);

        /// <summary>
        /// Shows the requested valve state and the override's return value.
        /// </summary>
        /// <param name="status">The valve position status.</param>
        void SetValvePositionStatus(string status);

        /// <summary>
        /// Shows the ambient air temperature.
        /// </summary>
        /// <param name="temperature">The temperature's display value.</param>
        void SetAmbientAirTemp(string temperature);

        /// <summary>
        /// Selects a row of the message list.
        /// </summary>
        /// <param name="row">The row's index.</param>
        void SelectRow(int row);

        /// <summary>
        /// Gets the index of the selected row of the message list.
        /// </summary>
        int SelectedRowIndex { get; }

        /// <summary>
        /// Gets the test's details the page shows.
        /// </summary>
        /// <returns>The test data.</returns>
        TestData GetTestDataDetails();

        /// <summary>
        /// Shows the open valve position as requested.
        /// </summary>
        void Open_Click();

        /// <summary>
        /// Shows the closed valve position as requested.
        /// </summary>
        void Close_Click();

        /// <summary>
        /// Shows the valve as closed by (commanded by) the ECM.
        /// </summary>
        void ClosedByEcm_Click();

        /// <summary>
        /// Shows no requested valve position.
        /// </summary>
        void Reset_Click();

        /// <summary>
        /// Clears the ECM-fault indicator.
        /// </summary>
        void ResetECMFaultActive();

        /// <summary>
        /// Sets the ECM-fault indicator: the ECM has an active fault.
        /// </summary>
        void SetECMFaultActive();

        /// <summary>
        /// Shows the folder the test's files are exported to.
        /// </summary>
        /// <param name="exportPath">The export folder.</param>
        void SetExportPath(string exportPath);

        #endregion

        #region Events
        /// <summary>
        /// Event to indicate the selected valve position has updated. ValvePosition has no member
        /// with value 2: Closed is 0, Open is 1 and NoValvePositionIsSelected is 3. Code that maps
        /// positions to list indexes or checks them by range must not assume the values run without
        /// a gap.
        /// </summary>
        event EventHandler<ValvePositionUpdatedEventArgs> ValvePositionUpdated;

        /// <summary>
        /// Event to validate whether user can exit during async operation.
        /// </summary>
        event EventHandler<FuncArgs> CanExitRequested;

        /// <summary>
        /// Event to validate whether test is active during an async operation.
        /// </summary>
        event EventHandler<FuncArgs> TestActiveRequested;

        /// <summary>
        /// Event to process on test start.
        /// </summary>
        event EventHandler OnStartTest;

        /// <summary>
        /// Event to process on test stop.
        /// </summary>
        event EventHandler OnStopTest;

        /// <summary>
        /// Event to process check with LoadUIPage.
        /// </summary>
        event EventHandler LoadUIPage;

        /// <summary>
        /// Event to process check with Unload UI page.
        /// </summary>
        event EventHandler UnloadUIPage;

        /// <summary>
        /// Event to process while Setting Model.
        /// </summary>
        event EventHandler<SetModelArgs> SetModel;

        /// <summary>
        /// Event to process while Initializing.
        /// </summary>
        event EventHandler<InitArgs> Initialize;

        /// <summary>
        /// Event to request the state of the override's operation; the handler sets RequestStatus
        /// to whether it runs.
        /// </summary>
        event ReqMonitorEventHandler ReqMonitor;

        /// <summary>
        /// Event to read the monitor: a reading is written to the detailed data file.
        /// </summary>
        event ReadMonitorEventHandler ReadMonitor;

        /// <summary>
        /// Event to write the summary data file.
        /// </summary>
        event SummaryFileRemoveEventHandler SummaryFileRemove;

        /// <summary>
        /// Event to clear the previous detailed data.
        /// </summary>
        event PreviousDataFileClearEventHandler DetailFileClear;

        /// <summary>
        /// Event to clear all the test's data files.
        /// </summary>
        event ClearAllDataEventHandler ClearAllData;

        /// <summary>
        /// Event to tell that the page is shown.
        /// </summary>
        event ShownEventHandler ViewShown;
        #endregion
    }

    /// <summary>
    /// Handles a request for the state of the override's operation.
    /// </summary>
    public delegate void ReqMonitorEventHandler(object sender, FuncArgs e);

    /// <summary>
    /// Handles a request to read the monitor.
    /// </summary>
    public delegate void ReadMonitorEventHandler(object sender, FuncArgs e);

    /// <summary>
    /// Handles the summary file button.
    /// </summary>
    public delegate void SummaryFileRemoveEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Handles the clear previous detailed data button.
    /// </summary>
    public delegate void PreviousDataFileClearEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Handles the clear all data button.
    /// </summary>
    public delegate void ClearAllDataEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Handles the page being shown.
    /// </summary>
    public delegate void ShownEventHandler(object sender, EventArgs e);
}
