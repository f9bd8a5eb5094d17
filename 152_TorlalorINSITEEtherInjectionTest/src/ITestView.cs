using Torlalor.INSITE.CNL.Common;
using System;

namespace Torlalor.INSITE.EtherInjectionTest
{
    /// <summary>
    /// Interface defining methods that can be used to act on and retrieve information from the View.
    /// 
    /// This interface should be used to construct a View that is stored by the MVP_Base
    /// </summary>
    public interface ITestView
    {
        /// <summary>
        /// Event that fires when the view can be exited
        /// </summary>
        event System.EventHandler<FuncArgs> CanExitRequested;

        /// <summary>
        /// Event that fires when the test is active
        /// </summary>
        event System.EventHandler<FuncArgs> TestActiveRequested;

        #region Control Methods

        /// <summary>
        /// Method that sets the Title of the view
        /// </summary>
        /// <param name="title">The title string to set for the test</param>
        void SetTitle(string title);

        /// <summary>
        /// Method that sets the sub title of the view
        /// </summary>
        /// <param name="subTitle">The sub title string to set for the test</param>
        void SetSubtitle(string subTitle);

        #endregion

        #region Monitor Methods

        /// <summary>
        /// Method that updates the displayed status in the view
        /// </summary>
        /// <param name="status">Status that should be displayed in the view</param>
        void UpdateStatusArea(string status);

        /// <summary>
        /// Method that initializes the View with the status header label
        /// </summary>
        /// <param name="statusHeader">Status header label</param>
        void InitializeUI(string statusHeader);

        #endregion

        #region Events

        /// <summary>
        /// Event that fires when the test should be stopped
        /// </summary>
        event System.EventHandler OnStopTest;

        /// <summary>
        /// Event that fires when the test should be started
        /// </summary>
        event System.EventHandler OnStartTest;

        /// <summary>
        /// Event that fires when the UI needs to be loaded
        /// </summary>
        event System.EventHandler LoadUIPage;

        /// <summary>
        /// Event that fires when the UI needs to be unloaded
        /// </summary>
        event System.EventHandler UnloadUIPage;

        /// <summary>
        /// Event that fires when the Model should be set in the Presenter
        /// </summary>
        event System.EventHandler<SetModelArgs> SetModel;

        /// <summary>
        /// Event that fires when the Presenter should be initialized
        /// </summary>
        event System.EventHandler<InitArgs> Initialize;

        #endregion
    }
}
