/*
 * Takes a presenter and raises events to load, unload, set the model and initialize; also shows
 * the UI and a pre-load popup.
 */
namespace Torlalor.INSITE.SNAPLDR
{
    using Torlalor.INSITE.CNL.Errors;
    using Torlalor.INSITE.CNL.Localization;
    using System;
    using System.Windows.Forms;

    public interface ISNAPLDRView
    {
        void InitializeStringProvider(ILocalizedStringProvider _stringProvider);

        void DisplaySNAPLDRUI();

        /// <summary>
        /// Returns the user's answer to the popup as a DialogResult.
        /// </summary>
        DialogResult DisplayPopUpBeforeLoadingUI(string PopUpBeforeLoadingUI, string PopUpTitle);

        event Action OnLoadUIPage;

        event Action OnUnload;

        event Action<ISNAPLDRModel> SetModel;

        event Action<string, IErrorDisplay, object> OnInit;

        void SetPresenter(ISNAPLDRPresenter presenter);
    }
}
