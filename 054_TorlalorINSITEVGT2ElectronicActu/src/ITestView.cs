using System;

namespace Torlalor.INSITE.VGT2ElectronicActuatorInstallAndCalibration
{
    /// <summary>
    /// Colours for UpdateProgressBar, which takes no percentage, so the bar only shows state. The
    /// values are implicit (green 0, red 1, yellow 2), so reordering or inserting members changes
    /// the number behind any value that is stored or cast from an int.
    /// </summary>
    public enum VGT2ProgressColor
    {
        VGT2FillGreen,
        VGT2FillRed,
        VGT2FillYellow
    }

    /// <summary>
    /// Interface for Test View
    /// </summary>
    public partial interface ITestView
    {
        /// <summary>
        /// Update status area
        /// </summary>
        /// <param name="status">status</param>
        void UpdateStatusArea(string status);
        /// <summary>
        /// Method to initialize UI build during page load
        /// </summary>
        void InitializeUI(string statusHeader, string monitorsHeader);

        /// <summary>
        /// Sets the title.
        /// </summary>
        /// <param name="title">The title.</param>
        void SetTitle(string title);

        /// <summary>
        /// Sets the sub title.
        /// </summary>
        /// <param name="subTitle">The sub title.</param>
        void SetSubtitle(string subTitle);
        /// <summary>
        /// is Triggered when Back Button is pressed 
        /// </summary>
        event EventHandler<FuncArgs> CanExitRequested;

        /// <summary>
        /// is Triggered when Back Button is pressed 
        /// </summary>
        event EventHandler<FuncArgs> CanBackRequested;

        /// <summary>
        /// Is triggered when TestApp status is queried
        /// </summary>
        event EventHandler<FuncArgs> TestActiveRequested;

        /// <summary>
        /// Event to start Test
        /// </summary>
        event EventHandler OnStartTest;

        /// <summary>
        /// Event to stopTest
        /// </summary>
        event EventHandler OnStopTest;

        /// <summary>
        /// Event raised during page load
        /// </summary>
        event EventHandler LoadUIPage;

        /// <summary>
        /// Event raised during page Unload
        /// </summary>
        event EventHandler UnloadUIPage;

        /// <summary>
        /// Event raised to set the model
        /// </summary>
        event EventHandler<SetModelArgs> SetModel;

        /// <summary>
        /// Event raised to initial the test
        /// </summary>
        event EventHandler<InitArgs> Initialize;
        /// <summary>
        /// Update Input grid header
        /// </summary>
        /// <param name="parameter">input parameter</param>
        /// <param name="value">value</param>
        /// <param name="procedure">Procedure supported by test</param>
        void UpdateInputGridHeader(string parameter, string value, string procedure);

        /// <summary>
        /// Updates chip names test mode drop down tools
        /// </summary>
        void PopulateTestModeDropDownList(string TestModeList);

        /// <summary>
        /// Gets Text in Test Mode drop down selected by user
        /// </summary>
        int SelectedTestMode
        {
            // This is an int, not a TestMode. When it is cast to TestMode, the list order must
            // match that enum: Install is 0, Calibrate is 1 and NoTestSelected is 2.
            get;
        }

        /// <summary>
        /// Reset Status message in the header
        /// </summary>
        void ResetStatus();

        /// <summary>
        /// Delegate event handler to raise show progress bar event
        /// </summary>
        void ShowProgressBar();

        /// <summary>
        /// Delegate event handler to raise close progress bar event
        /// </summary>
        void CloseProgressBar();

        /// <summary>
        /// Only changes the colour; showing and closing the bar are separate calls.
        /// </summary>
        void UpdateProgressBar(VGT2ProgressColor color);
    }
}
