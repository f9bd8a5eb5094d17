using System;
using System.Drawing;
using Torlalor.JALNOTEC.CNL.Errors;
using Torlalor.JALNOTEC.CNL.Localization;
using Torlalor.JALNOTEC.CNL.SpecialFeatures;
using Torlalor.JALNOTEC.MessageLogger;

namespace Torlalor.JALNOTEC.PrelubeControl
{
    /// <summary>
    /// Interface for Feature View
    /// </summary>
    public interface IFeatureView
    {
        #region Methods

        /// <summary>
        /// This method will set Feature title for the view
        /// </summary>
        /// <param name="title">Title for Feature</param>
        void SetTitle(string title);

        /// <summary>
        /// This method will set Feature SubTitle
        /// </summary>
        /// <param name="subTitle">SubTitle for Feature</param>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// Accessor to set help button text
        /// </summary>
        string SetHelpButtonText { set; }

        /// <summary>
        /// Method to disable UI
        /// </summary>
        void DisableUI();

        #endregion

        #region Events

        /// <summary>
        /// This event will called after view will be loaded
        /// </summary>
        event Action OnLoadUIPage;

        /// <summary>
        /// This event will raised for view unload
        /// </summary>
        event Action OnUnload;

        /// <summary>
        /// This event will raised for accessing the model
        /// </summary>
        event Action<IFeatureModel> SetModel;

        /// <summary>
        /// This event will raised for accessing the model for init function.
        /// </summary>
        event Action<string, IErrorDisplay, object> OnInit;

        /// <summary>
        /// Method to start the Start/Stop Prelube start operation
        /// </summary>
        event Action OnStartFeature;

        /// <summary>
        /// Method to start the Start/Stop Prelube stop operation
        /// </summary>
        event Action OnStopFeature;

        #endregion

        /// <summary>
        /// Method to update Monitor Grid
        /// </summary>
        /// <param name="row">grid row</param>
        /// <param name="value">grid value</param>
        void UpdateMonitorGridParameterValue(int row, string value);

        /// <summary>
        /// Method to set Monitor grid count
        /// </summary>
        /// <param name="rowCount">total row count</param>
        void SetMonitorGridRowCount(int rowCount);

        /// <summary>
        /// Method to update status area text
        /// </summary>
        /// <param name="status">status area text</param>
        void UpdateStatusArea(string status);

        /// <summary>
        /// Method to set Group Box Header.
        /// </summary>
        void SetGroupBoxHeader(string instructionsHeader, string statusHeader, string monitorsHeader, string showButtonText);

        /// <summary>
        /// Method to set Instructions Text.
        /// </summary>
        void SetInstructions(string instructions);

        /// <summary>
        /// Method to set button state
        /// </summary>
        FeatureButtonState SetButtonState { set; }

        /// <summary>
        /// Accessor to set Stop Start button text
        /// </summary>
        string SetStartStopButtonText { set; }

        /// <summary>
        /// Method to update Monitor Grid
        /// </summary>
        /// <param name="row">grid row</param>
        /// <param name="displayName">name</param>
        /// <param name="unit">unit of parameter</param>
        void UpdateMonitorGrid(int row, string displayName, string unit);

        /// <summary>
        /// Joins the view's events to the presenter.
        /// </summary>
        /// <param name="sender">The presenter.</param>
        /// <param name="e">Not used.</param>
        void Initialize(object sender, EventArgs e);

        /// <summary>
        /// Sets the display the view shows errors on.
        /// </summary>
        void SetErrorDisplay(IErrorDisplay errorDisplay);

        /// <summary>
        /// Sets the provider of the view's texts.
        /// </summary>
        void SetStringProvider(ILocalizedStringProvider stringProvider);

        /// <summary>
        /// The resources of the view's assembly under the base name.
        /// </summary>
        object GetResourceManager(string baseName);

        /// <summary>
        /// Raised when the view's status is to be cleared.
        /// </summary>
        event EventHandler StatusReset;

        /// <summary>
        /// Shows a message in its own slot of the status area.
        /// </summary>
        /// <param name="messageId">The message's slot.</param>
        /// <param name="caption">The text.</param>
        /// <param name="state">Normal or warning.</param>
        /// <param name="icon">An icon beside it; null for none.</param>
        /// <param name="showDetails">Whether the details are shown.</param>
        void ShowFeatureMessage(int messageId, string caption, FeatureButtonState state, Image icon, bool showDetails);

        /// <summary>
        /// The image of a warning.
        /// </summary>
        Image GetWarningImage(WarningType warningType, bool large);

        /// <summary>
        /// Shows an error on the error display.
        /// </summary>
        void ShowError(string message);

        /// <summary>
        /// Sets the number of value rows of the monitor grid.
        /// </summary>
        void SetRowCount(int rowCount);

        /// <summary>
        /// Shows a value in a value row of the monitor grid.
        /// </summary>
        void SetRowValue(int row, int column, object value);

        /// <summary>
        /// The value shown in a value row.
        /// </summary>
        object GetRowData(int row);

        /// <summary>
        /// Shows the warning text.
        /// </summary>
        void SetWarningText(string warningText);

        /// <summary>
        /// Shows the status and its state.
        /// </summary>
        void SetStatus(string status, FeatureButtonState state);

        /// <summary>
        /// Shows a feedback line (name=value) in the monitor grid.
        /// </summary>
        void ProcessInternalFeedback(string feedback);

        /// <summary>
        /// Closes the view.
        /// </summary>
        void Close();
    }
}
