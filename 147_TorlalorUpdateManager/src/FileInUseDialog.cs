/*
 * A fixed-size message dialog whose caller fills in the label; the OK button or the Enter key
 * closes it with DialogResult.OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Torlalor.UpdateManager
{
    /// <summary>Tells the user that the installation history file is open elsewhere; closing it retries.</summary>
    public class FileInUseDialog : Form
    {
        /// <summary>The message; the caller sets its text.</summary>
        public Label lblFileInUse;

        private Button btnOK;

        public FileInUseDialog()
        {
            // Layout is suspended while the controls are set up, and resumed at the end without
            // forcing a layout pass.
            lblFileInUse = new Label();
            btnOK = new Button();
            SuspendLayout();

            lblFileInUse.Location = new Point(12, 12);
            lblFileInUse.Size = new Size(360, 60);
            lblFileInUse.Name = "lblFileInUse";

            // The button's right edge, 297 + 75 = 372, lines up with the label's, 12 + 360, which
            // leaves a 12-pixel margin in the 384-wide client area.
            btnOK.Location = new Point(297, 80);
            btnOK.Size = new Size(75, 23);
            btnOK.Name = "btnOK";
            btnOK.Text = Localization.Strings.OK;
            btnOK.DialogResult = DialogResult.OK;

            AcceptButton = btnOK;
            ClientSize = new Size(384, 115);
            Controls.Add(lblFileInUse);
            Controls.Add(btnOK);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FileInUseDialog";
            StartPosition = FormStartPosition.CenterScreen;
            Text = UpdateManagerConstants.TorlalorUpdateManagerTitle;
            ResumeLayout(false);
        }
    }
}
