using System;
using System.Linq;
using Torlalor.JALNOTEC.CNL.Errors;
using ECMSERVICESAPILib;
using Torlalor.INSITE.AFTSCRMaintenance;

namespace Torlalor.JALNOTEC.AFTSCRMaintenance
{
    /// <summary>
    /// Interface For Classes that Implement a UI Front end View
    /// </summary>
    public interface IFeatureView
    {
        /// <summary>
        /// Sets the Title Text of the UI
        /// </summary>
        /// <param name="title"></param>
        void SetTitle(string title);

        /// <summary>
        /// Sets the Subtitle Text of the UI
        /// </summary>
        /// <param name="subTitle"></param>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// Sets the ResetButtonText of the UI
        /// </summary>
        /// <param name="resetButtonText"></param>
        void SetResetButtonText(string resetButtonText);

        /// <summary>
        /// Sets the ResetOptionsText of the UI
        /// </summary>
        /// <param name="resetOptionsText"></param>
        void SetResetOptionsText(string resetOptionsText);

        /// <summary>
        /// Sets the StatusText of the UI
        /// </summary>
        /// <param name="statusText"></param>
        void SetStatusText(string statusText);

        /// <summary>
        /// Sets the HelpButtonText of the UI
        /// </summary>
        /// <param name="helpButtonText"></param>
        void SetHelpButtonText(string helpButtonText);

        /// <summary>
        /// Fired when the UI changes the combobox option
        /// </summary>
        event Action ResetButtonChangedEvent;

        /// <summary>
        /// Fired when a UI is first Loaded
        /// </summary>
        event Action OnLoadUIPage;

        /// <summary>
        /// Fired when the UI closes and may be unloaded from memory
        /// </summary>
        event Action OnUnload;

        /// <summary>
        /// Fired when the presenter sets the feature model into the UI
        /// </summary>
        event Action<IFeatureModel> SetModel;

        /// <summary>
        /// Fired when the VI assigns an error display and the Application Kernel to the UI component
        /// </summary>
        event Action<string, IErrorDisplay, object> OnInit;

        /// <summary>
        /// Fired when an action interacted in that affects the UI
        /// </summary>
        event Action<string> ResetButtonClickedEvent;

        /// <summary>
        /// Sets the button state if it is enabled or disabled
        /// </summary>
        /// <param name="state"></param>
        void SetButtonState(bool state);

        /// <summary>
        /// Updates the status area of the UI
        /// </summary>
        /// <param name="status"></param>
        void UpdateStatusArea(string status);

        /// <summary>
        /// Sets the Combobox Values of the UI
        /// </summary>
        void SetComboboxValues();

        /// <summary>
        /// Shows the UI on a kernel connection: the reset is not offered
        /// </summary>
        void ShowKernelConnectionViewState();

        /// <summary>
        /// Shows the UI on a connection to an ECM
        /// </summary>
        void ShowConnectedViewState();

        /// <summary>
        /// Enables or disables the inducement (status) check after the reset
        /// </summary>
        bool PerformInducementCheckEnabled { set; }

        /// <summary>
        /// Enables or disables the reset button
        /// </summary>
        bool PerformResetEnabled { set; }

        /// <summary>
        /// Sets the text of the reset button
        /// </summary>
        string PerformResetText { set; }

        /// <summary>
        /// Whether the inducement (status) check is chosen
        /// </summary>
        bool InducementChecked { get; set; }

        /// <summary>
        /// The text of the replacement option selected in the combobox
        /// </summary>
        string CfgReplacementOptionsComboBox { get; }

        /// <summary>
        /// Lets the user change the options and reset, or not
        /// </summary>
        /// <param name="allow"></param>
        void AllowUserEdits(bool allow);
    }

    /// <summary>
    /// Interface that Implements a Request Presenter between UI and Model
    /// </summary>
    public interface IFeaturePresenter
    {
        /// <summary>
        /// Initializes the presenter
        /// </summary>
        /// <param name="regKeyPath"></param>
        /// <param name="errorDisplayValue"></param>
        /// <param name="kernel"></param>
        void Init(string regKeyPath, object errorDisplayValue, object kernel);

        /// <summary>
        /// Loads the UI
        /// </summary>
        void LoadUIPage();

        /// <summary>
        /// Updates the model to reflect a change in the UI
        /// </summary>
        void ResetButtonChangedEvent();

        /// <summary>
        /// Unloads the UI
        /// </summary>
        void Unload();

        /// <summary>
        /// Sets the model into the presenter
        /// </summary>
        /// <param name="featureModel"></param>
        void SetModel(IFeatureModel featureModel);
    }

    /// <summary>
    /// Interface that defines a Generic Model
    /// </summary>
    public interface IFeatureModel
    {
        /// <summary>
        /// Performs the Reset Function
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        int PerformReset(ReplacementType type);

        /// <summary>
        /// Shows a message that prompts user to turn key off
        /// </summary>
        void ShowKeyOffMessage();

        /// <summary>
        /// Checks the Active Status of the Feature
        /// </summary>
        /// <returns></returns>
        FeatureStatus CheckStatus();

        /// <summary>
        /// Binds an error occurred event to a function
        /// </summary>
        event EventHandler<ErrorOccurredEventArgs> ErrorOccurred;

        /// <summary>
        /// Binds an error occurred event to a function
        /// </summary>
        event EventHandler<RunOperationEventArgs> ErrorOccurredInOperation;

        /// <summary>
        /// Gets the Last used Connection Type
        /// </summary>
        ConnectionTypesEnum ConnectionType { get; }
    }
}
