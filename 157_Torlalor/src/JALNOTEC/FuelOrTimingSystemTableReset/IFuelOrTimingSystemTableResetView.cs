using Torlalor.JALNOTEC.CNL.Errors;
using System;
using System.Windows.Forms;

namespace Torlalor.JALNOTEC.FuelOrTimingSystemTableReset
{
    /// <summary>
    /// Interface for the Fuel Or Timing System Table Reset View
    /// </summary>
    public interface IFuelOrTimingSystemTableResetView
    {
        /// <summary>
        /// Function to set the Title for the View
        /// </summary>
        /// <param name="title">Title to be displayed</param>
        void SetTitle(string title);

        /// <summary>
        /// Function to set the subtitle for the view
        /// </summary>
        /// <param name="subTitle">Subtitle for the view</param>
        void SetSubtitle(string subTitle);

        /// <summary>
        /// Sets Help Button Text and Button Text
        /// </summary>
        /// <param name="helpButtonText">Help Text to set for Help Button</param>
        /// <param name="showButtonText">Text to set for Show Button</param>
        void SetButtonText(string helpButtonText, string showButtonText);

        /// <summary>
        /// Sets Instruction Header Of the View
        /// </summary>
        /// <param name="instructionHeader">Instruction Title</param>
        /// <param name="instructions">Instruction of the Feature</param>
        void SetInstructionHeaderAndText(string instructionHeader, string instructions);

        /// <summary>
        /// Event Called when the UI page is loaded
        /// </summary>
        event Action LoadUIPageEvent;

        /// <summary>
        /// Event Called when the UI page is unloaded
        /// </summary>
        event Action UnloadPageEvent;

        /// <summary>
        /// Event Called when FOTSTR UI Page is loading
        /// </summary>
        event Action<string, IErrorDisplay, object> InitEvent;

        /// <summary>
        /// Sets the Values of the combo boxes in the Page
        /// </summary>
        void SetComboboxValues();

        /// <summary>
        /// Disables the Reset Button
        /// </summary>
        void DisableResetButton();

        /// <summary>
        /// Updates the status area of the feature with given string
        /// </summary>
        /// <param name="status">string to be updated in the status area</param>
        void UpdateStatusArea(string status);

        /// <summary>
        /// Event Called when Reset button is clicked
        /// </summary>
        event Action<string> ResetButtonClickedEvent;

        /// <summary>
        /// Shows a message to the user and gives back the answer
        /// </summary>
        /// <param name="message">Message to show</param>
        /// <param name="title">Title of the message</param>
        /// <param name="buttons">Buttons of the message</param>
        /// <param name="icon">Icon of the message</param>
        DialogResult questionPopUp(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon);

        /// <summary>
        /// Lets the user choose a component and reset, or not
        /// </summary>
        /// <param name="enable">Whether the user may reset</param>
        void EnableControl(bool enable);

        /// <summary>
        /// Shows the value of a monitored parameter
        /// </summary>
        /// <param name="parameterId">Id of the parameter (its token)</param>
        /// <param name="value">Value to show</param>
        void UpdateParamValue(string parameterId, string value);
    }
}
