/*
 * Builds a fixed-size dialog that shows one message under a title; clicking OK or pressing Enter
 * closes it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Torlalor.INSITE.CNL.Errors.Dialogs
{
    /// <summary>
    /// Shows one error: its title, its message and an OK button that closes the dialog.
    /// </summary>
    public class ErrorDialog : Form
    {
        private readonly Label lblMessage;
        private readonly Button btnOK;

        public ErrorDialog(string title, string message)
        {
            lblMessage = new Label();
            btnOK = new Button();
            // Layout is suspended while the controls are set up and added, then resumed once at
            // the end without forcing a layout pass.
            SuspendLayout();

            lblMessage.Name = "lblMessage";
            lblMessage.Location = new Point(12, 12);
            lblMessage.Size = new Size(360, 80);
            lblMessage.Text = message;

            btnOK.Name = "btnOK";
            // 297 + 75 = 372 leaves the button 12 pixels inside the 384-wide client area, the
            // label's margin.
            btnOK.Location = new Point(297, 100);
            btnOK.Size = new Size(75, 23);
            btnOK.Text = "OK";
            // Close is called directly because a button's DialogResult would not close a form
            // shown with Show, as ErrorDisplay shows it.
            btnOK.Click += (sender, e) => Close();

            AcceptButton = btnOK;
            ClientSize = new Size(384, 135);
            Controls.Add(lblMessage);
            Controls.Add(btnOK);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = title;
            ResumeLayout(false);
        }
    }
}
