using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Torlalor.UpdateManager.Localization;

namespace Torlalor.UpdateManager.Utilities
{
    /// <summary>Shows an Update Manager error: its number, its description and, on request, its details.</summary>
    public class ErrorDialog : Form
    {
        protected ErrorDialog(int errorCode, string description, string details)
        {
            Text = Strings.UpdateManagerErrorText;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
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
            Button ok = new Button { Text = Strings.OK, DialogResult = DialogResult.OK, Location = new Point(333, 164) };
            // A modal dialog closes through DialogResult; one that a message loop runs closes here.
            ok.Click += (sender, e) => Close();
            Controls.Add(text);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        /// <summary>Shows the error modally over the owner (or on its own when the owner is null).</summary>
        public static DialogResult Show(IWin32Window owner, int errorCode, string description, string details)
        {
            using (ErrorDialog dialog = new ErrorDialog(errorCode, description, details))
            {
                return owner == null ? dialog.ShowDialog() : dialog.ShowDialog(owner);
            }
        }
    }
}
