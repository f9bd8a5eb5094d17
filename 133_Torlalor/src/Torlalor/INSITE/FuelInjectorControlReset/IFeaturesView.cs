/*
 * Defines the view contract, with setters for the screen's text, calls to disable the UI, update
 * the status area and show a key-off message, and events a presenter can subscribe to for init,
 * model assignment, load and unload.
 */
using System;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.FuelInjectorControlReset
{
    public interface IFeaturesView
    {
        void SetTitle(string title);
        void SetSubtitle(string subTitle);
        void SetButtonText(string helpButtonText, string resetButtonText);
        void DisableUI();
        void SetStatusTitle(string statusAreaTitle);
        void SetInstructionTitle(string instructionTitle);
        void SetInstructionsText(string instructionText);
        void SetGroupBoxHeader(string instructionHeader, string showButtonText);
        event Action OnLoadUIPage;
        event Action OnUnload;
        event Action<IFeaturesModel> SetModel;
        /// <summary>
        /// Raises a string, an IErrorDisplay and an object, in the same order as the parameters of
        /// IFeaturesPresenter.Init.
        /// </summary>
        event Action<string, IErrorDisplay, object> OnInit;
        void UpdateStatusArea(string status);
        void ShowKeyOffMessage();
    }
}
