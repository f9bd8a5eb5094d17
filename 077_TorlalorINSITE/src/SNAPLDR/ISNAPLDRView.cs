namespace Torlalor.INSITE.SNAPLDR
{
    using Torlalor.INSITE.CNL.Errors;
    using Torlalor.INSITE.CNL.Localization;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Module view interface which defines the methods and properties 
    /// required to act as a view for a SNAPLDR module
    /// </summary>
    public interface ISNAPLDRView
    {
        /// <summary>
        /// Initializes the localized string provider.
        /// Called by the initialize method of the presenter.
        /// </summary>
        /// <param name="_stringProvider">The _string provider.</param>
        void InitializeStringProvider(ILocalizedStringProvider _stringProvider);

        /// <summary>
        /// Displays the SNAPLDR UI tab page on the AddinFactory tab control.
        /// </summary>
        void DisplaySNAPLDRUI(string Argument);

        /// <summary>
        /// Displays the PopUp before loading the SNAPLDR UI.
        /// </summary>
        /// <param name="PopUpBeforeLoadingUI">Message text </param>
        /// <param name="PopUpTitle">Title of the Message </param>
        DialogResult DisplayPopUpBeforeLoadingUI(string PopUpBeforeLoadingUI, string PopUpTitle);

        /// <summary>
        /// Event that happens when the SNAPLDR UI tab page has been selected.
        /// </summary>
        event Action OnLoadUIPage;

        /// <summary>
        /// UI unload event if required.
        /// </summary>
        event Action OnUnload;

        /// <summary>
        /// Event called when the model has been set.
        /// </summary>
        event Action<ISNAPLDRModel> SetModel;

        /// <summary>
        /// Event called when the AddinFactory has been Initialized.
        /// </summary>
        event Action<string, IErrorDisplay, object> OnInit;

        /// <summary>
        /// Sets the SNAPLDR presenter.
        /// </summary>
        /// <param name="presenter">The presenter.</param>
        void SetPresenter(ISNAPLDRPresenter presenter);
    }
}
