using Torlalor.JALNOTEC.CNL.Errors;
using System;

namespace Torlalor.JALNOTEC.FuelControlValveTest
{
    /// <summary>
    /// View contract for the test page; it holds no test logic and raises events for the presenter
    /// to handle.
    /// </summary>
    public interface ITestView
    {
        /// <summary>
        /// Set the row count before PopulateMonitorGrid, since rows are addressed by index.
        /// </summary>
        void SetMonitorGridRowCount(int rowCount);
        void UpdateGridHeader(string parameter, string value, string unit);
        #region Public Methods
        /// <summary>
        /// Update the UI with the current test status
        /// </summary>
        /// <param name="status">the text that describes the current test status</param>
        void UpdateStatusArea(string status);

        /// <summary>
        /// initialize and populate any UI elements
        /// </summary>
        void InitializeUI(string statusHeader, string monitorsHeader);

        void SetTitle(string title);
        void SetSubtitle(string subTitle);
        void DisplayPopup(string message, string title);
        void PopulateMonitorGrid(int row, string displayName, string unit);
        void UpdateMonitorGridParameterValue(int row, string value);

        #endregion


        #region Events
        /// <summary>
        /// Func events return the value of the last handler invoked, so only one subscriber should
        /// answer these queries.
        /// </summary>
        event Func<bool> CanExitRequested;

        event Func<bool> TestActiveRequested;

        event Action OnStartTest;

        event Action OnStopTest;
        event Action LoadUIPage;
        event Action UnloadUIPage;
        event Action<ITestModel> SetModel;
        /// <summary>
        /// Carries the same values as ITestPresenter.Init, though the error display is typed here
        /// as IErrorDisplay.
        /// </summary>
        event Action<string, IErrorDisplay, Object> Initialize;
        #endregion
    }
}
