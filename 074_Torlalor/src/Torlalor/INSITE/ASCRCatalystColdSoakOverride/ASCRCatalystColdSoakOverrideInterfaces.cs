using System;
using Torlalor.INSITE.CNL.Errors;
using ECMSERVICESAPILib;

namespace Torlalor.INSITE.ASCRCatalystColdSoakOverride
{
    /// <summary>
    /// The Windows Forms view of the feature. It holds no logic, takes text and state pushed in
    /// through these methods, and reports user actions and lifecycle through the events below.
    /// </summary>
    public interface IASCRCatalystColdSoakOverrideView
    {
        #region Methods

        /// <summary>
        /// Updates the Status area.
        /// </summary>
        /// <param name="status">Displays the Current status of the Protection.</param>
        void UpdateStatusArea(string status);

        /// <summary>
        /// Sets the headers of the ASCRCatalystColdSoakOverride Group boxes.
        /// </summary>
        /// <param name="instructionsHeader">The instructions header.</param>
        /// <param name="statusHeader">The status header.</param>
        /// <param name="monitorsHeader">The monitors header.</param>
        /// <param name="showButtonText">The show button text.</param>
        void SetGroupBoxHeader(string instructionsHeader, string statusHeader, string monitorsHeader, string showButtonText);

        /// <summary>
        /// Sets the text in the Instruction area.
        /// </summary>
        /// <param name="instructions">Text to Display in the Instruction area.</param>
        void SetInstructions(string instructions);

        /// <summary>
        /// Sets Feature title.
        /// </summary>
        /// <param name="title">Feature title.</param>
        void SetTitle(string title);

        /// <summary>
        /// Sets Feature sub-title.
        /// </summary>
        /// <param name="subTitle">Feature sub-title.</param>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// Sets the Button text.
        /// </summary>
        /// <param name="helpButtonText">The help button text</param>
        /// <param name="startButtonText">The start button text</param>
        void SetButtonText(string helpButtonText, string startButtonText);

        /// <summary>
        /// Sets the Button text.
        /// </summary>
        /// <param name="buttonText">The button text</param>
        void SetButtonText(string buttonText);

        /// <summary>
        /// Sets the Button state.
        /// </summary>
        /// <param name="buttonState">The button state</param>
        void SetButtonState(FeatureButton buttonState);

        /// <summary>
        /// Disables the User Interface including the Start and Show Help buttons.
        /// </summary>
        void DisableUI();

        /// <summary>
        /// Shows the warning message.
        /// </summary>
        void ShowKeyOffMessage();

        /// <summary>
        /// Updates the Monitor grid.
        /// </summary>
        void UpdateMonitorGrid(int row, string displayName, string unit);

        /// <summary>
        /// Updates the monitor grid parameter value.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="value">The value.</param>
        void UpdateMonitorGridParameterValue(int row, string value);

        /// <summary>
        /// Sets up monitor grid.
        /// </summary>
        /// <param name="monitorGridHeaderName">The monitor grid header name.</param>
        /// <param name="monitorGridHeaderValue">The monitor grid header value.</param>
        /// <param name="monitorGridHeaderUnits">The monitor grid header units.</param>
        void SetUpMonitorGrid(string monitorGridHeaderName, string monitorGridHeaderValue, string monitorGridHeaderUnits);
        #endregion

        #region Events

        /// <summary>
        /// Occurs when [on start feature].
        /// </summary>
        event Action OnStartFeature;

        /// <summary>
        /// Occurs when [on stop feature].
        /// </summary>
        event Action OnStopFeature;

        /// <summary>
        /// Occurs when [on load u ipage].
        /// </summary>
        event Action OnLoadUIPage;

        /// <summary>
        /// Occurs when [on unload].
        /// </summary>
        event Action OnUnload;

        /// <summary>
        /// Occurs when [set model].
        /// </summary>
        event Action<IASCRCatalystColdSoakOverrideModel> SetModel;

        /// <summary>
        /// Occurs when [on init].
        /// </summary>
        event Action<string, IErrorDisplay, object> OnInit;

        #endregion
    }
    /// <summary>
    /// The feature model works against the engine controller connection. It raises status, monitor,
    /// error and stop notifications as events, so handlers in a form must marshal to the UI thread
    /// before touching controls.
    /// </summary>
    public interface IASCRCatalystColdSoakOverrideModel
    {
        /// <summary>
        /// Gets the connection type.
        /// </summary>
        /// <returns>Connection type</returns>
        ConnectionTypesEnum ConnectionType();

        /// <summary>
        /// Starts the feature.
        /// </summary>
        /// <returns>State of the feature</returns>     
        FeatureState StartFeature();

        /// <summary>
        /// Stops the Feature.
        /// </summary>
        /// <returns>State of the Feature</returns>
        FeatureState StopFeature();

        /// <summary>
        /// Gets the display information of a parameter.
        /// </summary>
        /// <param name="parameterId">The parameter id.</param>
        /// <returns>database information.</returns>
        ParameterDisplayInfo GetParameterDisplayInfo(string parameterId);

        /// <summary>
        /// Is Connection to Simulator.
        /// </summary>
        /// <returns>Underlying Connection Type.</returns>
        bool IsSimulatorConnection();

        /// <summary>
        /// Aborts the simulator thread.
        /// </summary>
        /// <returns>State of the feature</returns>
        FeatureState AbortSimulatorThread();

        /// <summary>
        /// Gets the display value.
        /// </summary>
        /// <param name="tokenId">The token id.</param>
        /// <returns>Raw parameter Value</returns>
        string GetDisplayValue(string tokenId);

        #region Events
        /// <summary>
        /// Occurs when [feature status updated].
        /// </summary>
        event EventHandler<FeatureStatusUpdatedEventArgs> FeatureStatusUpdated;

        /// <summary>
        /// Occurs when [error occurred].
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Occurs when [error occurred ].
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;


        /// <summary>
        /// Monitor Data Updated Event Handler.
        /// </summary>
        event EventHandler<MonitorUpdatedEventArgs> MonitorUpdated;

        /// <summary>
        /// Occurs when [feature stopped].
        /// </summary>
        event EventHandler FeatureStopped;
        #endregion
    }

    /// <summary>
    /// Interface to implement the methods of the feature presenter.
    /// </summary>
    public interface IASCRCatalystColdSoakOverridePresenter
    {
        /// <summary>
        /// Starts the feature.
        /// </summary>
        void StartFeature();

        /// <summary>
        /// Stops the feature.
        /// </summary>
        void StopFeature();

        /// <summary>
        /// Initialize the Presenter 
        /// </summary>
        /// <param name="regKeyPath"></param>
        /// <param name="errorDisplayValue"></param>
        /// <param name="kernel"></param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary>
        /// Loads the feature page.
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// Sets the Model.
        /// </summary>
        /// <param name="featureModel">Teh Feature Model.</param>
        void SetModel(IASCRCatalystColdSoakOverrideModel featureModel);

        /// <summary>
        /// Unloads this instance.
        /// </summary>
        void Unload();

    }
}
