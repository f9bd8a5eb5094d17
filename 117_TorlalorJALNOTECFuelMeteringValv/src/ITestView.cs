using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torlalor.JALNOTEC.CNL.Common;
using Torlalor.JALNOTEC.CNL.Events;
using Torlalor.JALNOTEC.CNL.Localization;

namespace Torlalor.JALNOTEC.FuelMeteringValveInjectorOverride
{
    /// <summary>
    /// Provides an interface for the test's view.
    /// </summary>
    public interface ITestView
    {
        /// <summary>
        /// Updates the status area of the view.  
        /// </summary>
        /// <param name="status">The status to display.</param>
        void UpdateStatusArea(string status);

        /// <summary>
        /// Initializes UI based on data parameters needed for UI setup
        /// </summary>
        /// <param name="statusHeader">Status header lable.</param>
        /// <param name="injectorsHeader">Injectors header lable.</param>
        /// <param name="selectBtn">Select button lable.</param>
        /// <param name="restoreBtn">Restore button lable.</param>
        void InitializeUI(string statusHeader, string injectorsHeader, string selectBtn, string restoreBtn);


        /// <summary>
        /// Sets the report title.
        /// </summary>
        /// <param name="title">The report title.</param>
        void SetTitle(string title);

        /// <summary>
        /// Sets the report sub title.
        /// </summary>
        /// <param name="subTitle">The report sub title.</param>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// Populates the injectors list on the UI.
        /// </summary>
        void PopulateInjectors();

        /// <summary>
        /// Will request to exit from UI if true.
        /// subscribed by Presenter
        /// </summary>
        event EventHandler<FuncArgs> CanExitRequested;

        /// <summary>
        /// Requests from UI if Test is active.
        /// subscribed by Presenter
        /// </summary>
        event EventHandler<FuncArgs> TestActiveRequested;

        /// <summary>
        /// Event raised when user clicks an Start Test button.
        /// </summary>
        event EventHandler OnStartTest;

        /// <summary>
        /// Event raised when user clicks an Stop Test button.
        /// </summary>
        event EventHandler OnStopTest;

        /// <summary>
        ///  Event raised when UI is ready to load
        /// <note> 
        ///     Subscribed by Presenter
        /// </note>
        /// </summary>
        event EventHandler LoadUIPage;

        /// <summary>
        /// Called when UI is to unload
        /// <note> 
        ///     Called by Presenter
        /// </note>
        /// </summary>
        event EventHandler UnloadUIPage;

        /// <summary>
        /// Event raised when the model should be set.
        /// Subscribed by presenter.
        /// </summary>
        event EventHandler<SetModelArgs> SetModel;

        /// <summary>
        /// Event raised to initalize presenter
        /// Subscribed by presenter.
        /// </summary>
        event EventHandler<InitArgs> Initialize;

        /// <summary>
        /// Event raised to enable/diable start button
        /// Subscribed by presenter.
        /// </summary>
        event EventHandler<StartStatusArgs> StartButtonEnable;

        /// <summary>
        /// Enable/disable the restore button
        /// </summary>
        /// <param name="state"></param>
        void SetRestoreButtonState(bool state);

        /// <summary>
        /// Enable/disable the select button
        /// </summary>
        /// <param name="state"></param>
        void SetSelectButtonState(bool state);

        /// <summary>
        /// Disable the UI while test is running
        /// </summary>
        /// <param name="state"></param>
        void DisableUI(bool state);

        /// <summary>
        /// Get Injector details
        /// </summary>
        /// <returns>List of selected injectors as a uint array.</returns>
        uint[] GetInjectorDetails();
    }
}
