using Torlalor.INSITE.CNL.Errors;
using System;
using System.Collections.Generic;

namespace Torlalor.INSITE.ExtThrottleActuatorInstallCalibrateTest
{
    /// <summary>
    /// Interface to be implemented by Test View classes
    /// </summary>
    public interface ITestView
    {
        #region Event Handlers
        /// <summary>
        /// Event to check the possibility of exiting the test
        /// </summary>
        event Func<bool> CanExitRequested;

        /// <summary>To check if the test is still active</summary>
        event Func<bool> TestActiveRequested;

        /// <summary>
        /// To invoke presenter start test method
        /// </summary>
        event Action OnStartTest;

        /// <summary>
        /// To invoke presenter stop test method
        /// </summary>
        event Action OnStopTest;

        /// <summary>
        /// Event to load the tool UI page
        /// </summary>
        event Action LoadUIPage;

        /// <summary>
        /// Event to unload the tool UI page
        /// </summary>
        event Action UnloadUIPage;

        /// <summary>
        /// To setout the testmodel
        /// </summary>
        event Action<ITestModel> SetModel;

        /// <summary>
        /// To initialize the Test
        /// </summary>
        event Action<string, IErrorDisplay, object> Initialize;

        #endregion

        #region Methods
        /// <summary>
        /// To display installation required message
        /// </summary>
        /// <param name="messageText">
        /// test mode selection message text.
        /// </param>
        /// <param name="popupHeader">
        /// title of the popup window.
        /// </param>
        void DisplayInstallRequired(string messageText,string popupHeader);

        /// <summary>
        /// To display test status in the screen
        /// </summary>
        /// <param name="status">
        /// status message
        /// </param>
        void UpdateStatusArea(string status);

        /// <summary>
        /// Initialize UI elements
        /// </summary>
        /// <param name="statusHeader">
        /// Status header message
        /// </param>
        /// <param name="inputsHeader">
        /// Inputs header message
        /// </param>
        /// <param name="testModeLabelText">
        /// Test mode label message
        /// </param>
        void InitializeUI(string statusHeader, string inputsHeader, string testModeLabelText);

        /// <summary>
        /// To set the UI text at Title area
        /// </summary>
        /// <param name="title">
        /// Tool title.
        /// </param>
        void SetTitle(string title);

        /// <summary>
        /// To set the UI text at subtitle area
        /// </summary>
        /// <param name="subTitle">
        /// Tool subtitle.
        /// </param>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// To Display selected test mode in UI
        /// </summary>
        /// <param name="TestModeList">
        /// Selected test mode
        /// </param>
        void PopulateTestModeDropDownList(List<string> TestModeList);
        /// <summary>
        /// Gets index of selected test mode
        /// </summary>
        int SelectedTestMode { get; }

        /// <summary>
        /// Gets the selected test mode (Unknown when none is selected)
        /// </summary>
        TestMode GetSelectedTestMode();

        /// <summary>
        /// Gets the text of a message by its key
        /// </summary>
        /// <param name="key">the message's key</param>
        string GetSOPMessage(string key);

        /// <summary>
        /// Whether the view is disposed
        /// </summary>
        bool IsDisposed();
        #endregion
    }
}
