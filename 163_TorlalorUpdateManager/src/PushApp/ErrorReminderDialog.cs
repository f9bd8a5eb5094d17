using System.Drawing;
using System.Windows.Forms;
using Torlalor.UpdateManager.Utilities;
using Torlalor.UpdateManager.Localization;

namespace Torlalor.UpdateManager.PushApp
{
    /// <summary>How the user left the error reminder.</summary>
    internal enum ReminderDialogExitState
    {
        /// <summary>The dialog has not been answered yet.</summary>
        None,
        /// <summary>The user closed the reminder.</summary>
        Close,
        /// <summary>The user asked to open the Update Manager (at its settings) to deal with the error.</summary>
        Update
    }

    /// <summary>
    /// Reminds the user of an error that a background (push) update ran into: its number,
    /// description and details, with a button that opens the Update Manager.
    /// </summary>
    internal class ErrorReminderDialog : ErrorDialog
    {
        /// <summary>How the user left the dialog.</summary>
        public ReminderDialogExitState ExitState { get; private set; }

        public ErrorReminderDialog(int errorCode, string description, string details, bool showUpdateButton)
            : base(errorCode, description, details)
        {
            ExitState = ReminderDialogExitState.None;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            Button update = new Button { Text = Strings.UpdateManagerName, AutoSize = true, Location = new Point(12, 164), Visible = showUpdateButton };
            update.Click += (sender, e) => { ExitState = ReminderDialogExitState.Update; Close(); };
            ((Button)AcceptButton).Click += (sender, e) => ExitState = ReminderDialogExitState.Close;
            Controls.Add(update);
        }
    }
}
