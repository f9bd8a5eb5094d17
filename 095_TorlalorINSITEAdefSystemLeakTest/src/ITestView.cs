namespace Torlalor.INSITE.AdefSystemLeakTestVer2
{
    using System;
    using Torlalor.INSITE.CNL.Errors;

    /// <summary>
    /// Contract for the screen; the view raises these events and the coordinator handles them.
    /// </summary>
    public interface ITestView
    {
        // To ping when Start button pressed.
        event Action OnStartTest;

        // To ping when Stop button pressed.
        event Action OnStopTest;

        // To ping when Config View get Loaded.
        event Action LoadUIPage;

        // To ping when closing any view.
        event Action UnloadUIPage;

        /// <summary>
        /// Hands the test logic to whoever subscribes, so it must be raised before anything that
        /// uses the model.
        /// </summary>
        event Action<ITestModel> SetModel;

        // To ping when Initialize view.
        event Action<string, IErrorDisplay, object> Initialize;

        // To check if its pssible to close view or not.
        event Func<bool> CanExitRequested;

        // To check if test is Active or not.
        event Func<bool> TestActiveRequested;

        // Method to add time remaining.
        void UpdateTimeRemainingArea();

        //Method to Start ProgressBar Timer.
        void StartProgressBar();

        //Method to Stop ProgressBar Timer.
        void StopProgressBar();

        //Method to Start Timer.
        void StartTimer();

        //Method to Stop Timer.
        void StopTimer();

        //Method to do the Timing logic.
        void Timing();

        //Method to update Status of Test in Step area.
        void UpdateStatusArea(string status);

        // To initialize View.
        void InitializeUI(string statusHeader, string monitorsHeader, string moinitorHeaderParameter, string moinitorHeaderValue, string moinitorHeaderUnits);

        void SetTitle(string title);

        void SetSubtitle(string subTitle);

        /// <summary>
        /// Rows are addressed by index, so the row count is set first and each index must stay
        /// below it.
        /// </summary>
        void PopulateMonitorGrid(int row, string displayName, string unit);

        void UpdateMonitorGridParameterValue(int row, string value);

        void SetMonitorGridRowCount(int rowCount);

        // To close the page after a test that cannot run.
        void CloseTest();

        // To stop the timer without a time-out.
        void DisableTimer();

        // To let the user start a test (true) or not (false).
        void ControlActions(bool enable);

        // To return the page to its stopped state when a test ends.
        void TestCompleted();

        // To close the page.
        void Close();
    }
}
