using System;
using System.Windows.Forms;

namespace Torlalor.INSITE.PowerGenTuningTest;

/// <summary>
/// Event args fired when the runner has a status message to write.
/// </summary>
public class StatusUpdatedEventArgs : EventArgs
{
    public string Message { get; set; }

    public StatusUpdatedEventArgs(string message) => Message = message;
}

/// <summary>
/// Event args raised when the runner needs the user to confirm something.
/// </summary>
public class UserInputNeededEventArgs : EventArgs
{
    public string DialogText { get; set; }
    public string DialogTitle { get; set; }
    /// <summary>
    /// Windows Forms MessageBox enums, so a handler can pass these straight to MessageBox.Show with
    /// the text and title.
    /// </summary>
    public MessageBoxButtons Buttons { get; set; }
    public MessageBoxIcon Icon { get; set; }

    /// <summary>
    /// Stores arguments unchecked, so a null text or title passes through.
    /// </summary>
    public UserInputNeededEventArgs(string dialogText, string dialogTitle,
                                    MessageBoxButtons buttons, MessageBoxIcon icon)
    {
        DialogText = dialogText;
        DialogTitle = dialogTitle;
        Buttons = buttons;
        Icon = icon;
    }
}
