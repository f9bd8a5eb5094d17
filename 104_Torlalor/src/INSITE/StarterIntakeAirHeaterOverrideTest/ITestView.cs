using System;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.StarterIntakeAirHeaterOverrideTest
{
    /// <summary>
    ///     Interface for the Test View.
    /// </summary>
    public interface ITestView
    {
        #region Events

        /// <summary>
        ///     This event function is used to execute the lambda exp function from the Program Manager when
        ///     the Stop Test Command is executed on the Toolbar
        /// </summary>
        /// <remarks>
        ///     The Test does not need to keep track of the command comming from the Toolbar. Once the user has
        ///     selected to shutdown the test by clicking "Exit" from any toolbar, Program Manager will keep track
        ///     of this. If there is any logic needed when the user has clicked "Exit" on the toolbar, add
        ///     that logic to here.
        /// </remarks>
        event Func<bool> ExecuteCallbackForCanExitTest;

        /// <summary>
        ///     This event function is used to execute the lambda exp function from the Program Manager to understand if
        ///     the test is actively running
        /// </summary>
        /// <remarks>
        ///     The Test does not need to keep track of the command comming from the Toolbar. Once the user has
        ///     selected to shutdown the test by clicking "Exit" from any toolbar, Program Manager will keep track
        ///     of this. If there is any logic needed to know if there is an active running status, add
        ///     that logic to here.
        /// </remarks>
        event Func<bool> ExecuteCallbackForIsTestActive;

        /// <summary> Called by the view upon invoking StartTest() on the presenter. </summary>
        event Action OnStartTest;

        /// <summary> Called by the view upon invoking StopTest() on the presenter. </summary>
        event Action OnStopTest;

        /// <summary> Called by Program Manager to perform tasks upon LoadPage() callback. </summary>
        event Action LoadUIPage;

        /// <summary> Called by Program Manager to perform tasks upon UnloadPage() callback. </summary>
        event Action UnloadUIPage;

        /// <summary> Called by Program Manager to set the model. </summary>
        event Action<ITestModel> SetModel;

        /// <summary> Called by the Program Manager upon initialization. </summary>
        event Action<string, IErrorDisplay, object> OnInit;

        #endregion

        #region Methods

        /// <remarks>
        ///     Set the number of rows based on the supported monitor parameters count
        /// </remarks>
        void SetMonitorGridRowCount(int rowCount);
        
        /// <summary>
        ///     Update the status text in the view.
        /// </summary>
        /// <param name="status">The new status to display.</param>
        void UpdateStatusArea(string status);

        /// <remarks>
        ///     This function allows that test to setup all the possible messages and static text.
        ///     This is only called once. Most of the time, dynamic text will be updated in a different
        ///     function.
        /// </remarks>
        void InitializeUI(string statusHeader, string monitorsHeader, string intakeAirHeaterState,
                          string intakeAirHeaterStateOn, string intakeAirHeaterStateOff, string monitorHeaderName,
                          string monitorHeaderValue, string monitorHeaderUnits);

        /// <remarks>
        ///     Change the tile of the test
        /// </remarks>
        void SetTitle(string title);

        /// <remarks>
        ///     Change the subtitle of the test
        /// </remarks>
        void SetSubtitle(string subTitle);

        /// <summary>
        ///     Fill a row of the monitor grid with a parameter's display name and unit.
        /// </summary>
        /// <param name="row">The grid row.</param>
        /// <param name="displayName">The parameter display name.</param>
        /// <param name="unit">The parameter unit.</param>
        void PopulateMonitorGrid(int row, string displayName, string unit);

        /// <summary>
        ///     Update the value shown in a row of the monitor grid.
        /// </summary>
        /// <param name="row">The grid row.</param>
        /// <param name="value">The new parameter value.</param>
        void UpdateMonitorGridParameterValue(int row, string value);

        /// <remarks>
        ///     This function should be called when the test passes its post conditions.
        /// </remarks>
        void EnableInputOptions(bool enableType);

        /// <remarks>
        ///     Set the input option to its default value
        /// </remarks>
        void SetInputOption();

        /// <remarks>
        ///     Get the selected input option
        /// </remarks>
        OnOffInputArgument GetSelectedInputOption();

        #endregion
    }
}
