using System;
using Torlalor.JALNOTEC.AppFrameWork;
using Torlalor.JALNOTEC.AppFrameWork.Interfaces;

namespace Torlalor.JALNOTEC.VGT2HysteresisTest
{
    /// <summary>
    /// Interface for Test View
    /// </summary>
    public interface ITestView
    {
        /// <summary>
        /// Requests to check if the user can exit the application
        /// </summary>
        event EventHandler<FuncArgs> CanExitRequested;

        /// <summary>
        /// Requests to check if the Test is active
        /// </summary>
        event EventHandler<FuncArgs> TestActiveRequested;

        /// <summary>
        /// Requests to start the Test
        /// </summary>
        event EventHandler OnStartTest;

        /// <summary>
        /// Requests to stop the Test
        /// </summary>
        event EventHandler OnStopTest;

        /// <summary>
        /// Loads the UI Page
        /// </summary>
        event EventHandler LoadUIPage;

        /// <summary>
        /// Unloads the UI Page
        /// </summary>
        event EventHandler UnloadUIPage;

        /// <summary>
        /// Sets the model in the view
        /// </summary>
        event EventHandler<SetModelArgs> SetModel;

        /// <summary>
        /// Initializes the UI
        /// </summary>
        event EventHandler<InitArgs> Initialize;

        /// <summary>
        /// Updates the Status Area field
        /// </summary>
        /// <param name="status">Status message to show</param>
        void UpdateStatusArea(string status);

        /// <summary>
        /// Prepares the page and shows the given text as the heading of the status area.
        /// </summary>
        void InitializeUI(string statusHeader);

        /// <summary>
        /// Sets the title text shown on the page.
        /// </summary>
        void SetTitle(String title);

        /// <summary>
        /// Sets the subtitle text shown below the title.
        /// </summary>
        void SetSubtitle(String subTitle);

    }
}
