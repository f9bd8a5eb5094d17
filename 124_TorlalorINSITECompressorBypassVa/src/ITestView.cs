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
        #endregion
    }
}
