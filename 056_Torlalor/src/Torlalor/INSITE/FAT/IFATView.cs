using System;
using Torlalor.INSITE.CNL.Errors;
using System.Windows.Forms;
using Torlalor.INSITE.AddIns.FAT.FATAddin.Presenter;


namespace Torlalor.INSITE.FAT
{
   

    /// <summary>
    /// Contract for the factory test screen; the presenter sets its text and buttons and shows its
    /// pop-ups.
    /// </summary>
    public interface IFATView
    {

        /// <summary>
        /// Raised when the UI page is to be loaded.
        /// </summary>
        event Action OnLoadUIPage;

        /// <summary>
        /// Event Raised once UI page is unloaded.
        /// </summary>
        event Action OnUnload;

        /// <summary>
        ///  Event Raised when the FAT SERVICE is connected.
        /// </summary>
        event Action<IFATModel> SetModel;

        /// <summary>
        /// A Init event is raised when Addin is initialized.
        /// </summary>
        event Action<String, IErrorDisplay, object> OnInit;

        /// <summary>
        /// Sets both the page title and the title of the form.
        /// </summary>
        void SetTitle(string title, string formTitle);
        void SetSubtitle(string subTitle);
        void SetInstructionTitle(string instructionTitle);
        void SetInstructions(string instructions);
        
        void SetShowText(string showText);

        void SetStatusTitle(string statusTitle);
        /// <summary>
        /// Sets the text of the start button together with whether it acts as Start or Stop.
        /// </summary>
        void SetButtonTextAndStatus(string startButtonText, ButtonStatus buttonStatus);

        void SetBackButtonText(string backButtonText);

        void SetBackButtonEnableORDisable(bool isEnabled);

        void DisableUI();

        void DisplayFATUI();

        /// <summary>
        /// Shows a pop-up before the UI loads and returns the user's choice.
        /// </summary>
        DialogResult DisplayPopUpBeforeLoadingUI(string PopUpBeforeLoadingUI, string PopUpTitle);

        void SetStartButtonEnable(bool isVisible);
        void UpdateStatusArea(string status);
        void UpdatePercentCompleted(string percentCompleteString, int percentValue);

        //Display Popup and wait for user action
        DialogResult DisplayPopUpOnCommLossOrLowDiskSpace(string CommunicationLoss, string PopUpTitle);

        /// <summary>
        /// Shows a pop-up when the test is started and returns the user's choice.
        /// </summary>
        DialogResult DisplayPopUpOnStartTest(string msgString, string PopUpTitle);

        void DisplayMsgOnShowButtonClick(string dialogTitle, string instructionText, string okBtnText);

        /// <summary>
        /// Shows a pop-up when parsing fails and returns the user's choice.
        /// </summary>
        DialogResult DisplayPopUpOnParsingFailure(string msgString, string PopUpTitle);

        /// <summary>
        /// Links the view to the presenter that handles its events.
        /// </summary>
        void SetPresenter(IFATPresenter presenter);
    }
}
