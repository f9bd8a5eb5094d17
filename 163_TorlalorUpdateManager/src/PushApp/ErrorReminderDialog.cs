using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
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
    internal class ErrorReminderDialog : Form
    {
        /// <summary>How the user left the dialog.</summary>
        public ReminderDialogExitState ExitState { get; private set; }

        public ErrorReminderDialog(int errorCode, string description, string details, bool showUpdateButton)
        {
            ExitState = ReminderDialogExitState.None;
            Text = Strings.UpdateManagerErrorText;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            TopMost = true;
            ClientSize = new Size(420, 200);

            TextBox text = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Location = new Point(12, 12),
                Size = new Size(396, 140),
                Text = string.Format(CultureInfo.InvariantCulture, "{0}: {1}\r\n\r\n{2}\r\n\r\n{3}", Strings.UpdateManagerErrorText, errorCode, description, details)
            };
            Button update = new Button { Text = Strings.UpdateManagerName, AutoSize = true, Location = new Point(12, 164), Visible = showUpdateButton };
            update.Click += (sender, e) => { ExitState = ReminderDialogExitState.Update; Close(); };
            Button ok = new Button { Text = Strings.OK, Location = new Point(333, 164) };
            ok.Click += (sender, e) => { ExitState = ReminderDialogExitState.Close; Close(); };
            Controls.Add(text);
            Controls.Add(update);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
