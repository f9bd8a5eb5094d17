using System;
using Torlalor.JALNOTEC.CNL.Errors;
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
    }
}
