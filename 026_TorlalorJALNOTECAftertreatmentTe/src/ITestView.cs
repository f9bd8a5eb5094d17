using System;

namespace Torlalor.JALNOTEC.AftertreatmentTemperatureSensorTest
{
    /// <summary>
    /// ITestView interface definitions
    /// </summary>
    public interface ITestView
    {
        /// <summary>
        /// Initialize the UI
        /// </summary>
        void InitializeUI(string statusHeader);

        #region Update Methods

        /// <summary>
        /// Replaces the text in the status area with the message for the current status.
        /// </summary>
        void UpdateStatusArea(string status);

        #endregion

        /// <summary>
        /// Sets the Title for this page - Virtual Test Title
        /// </summary>
        /// <param name="title">Virtual Testname</param>
        void SetTitle(string title);

        /// <summary>
        /// Sets the Subtitle for this page
        /// </summary>
        /// <param name="subTitle">String indicating the Vehicle/ECM</param>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// Event to query if exit is allowed
        /// </summary>
        event EventHandler<FuncArgs> CanExitRequested;

        /// <summary>
        /// Event to query if active test is present
        /// </summary>
        event EventHandler<FuncArgs> TestActiveRequested;

        #region UIEvents
        /// <summary>
        /// Raised when the user asks to start the test.
        /// </summary>
        event EventHandler OnStartTest;

        /// <summary>
        /// Raised when the user asks to stop the test.
        /// </summary>
        event EventHandler OnStopTest;

        /// <summary>
        /// Raised when the page is loaded. UnloadUIPage is its counterpart.
        /// </summary>
        event EventHandler LoadUIPage;

        event EventHandler UnloadUIPage;

        /// <summary>
        /// Carries the model for the presenter to use.
        /// </summary>
        event EventHandler<SetModelArgs> SetModel;

        /// <summary>
        /// Carries the arguments for the presenter's Init.
        /// </summary>
        event EventHandler<InitArgs> Initialize;

        #endregion

    }
}
