/*
 * Builds a fixed-size dialog that shows the given instructions read-only above an OK button, which
 * is also the form's accept button.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Torlalor.INSITE.EngineStartStopOverride.View
{
    /// <summary>
    /// Shows the feature's instructions in a dialog of their own, closed with its OK button.
    /// </summary>
    public class ESSOShowInstructionDlg : Form
    {
        private readonly RichTextBox rtbInstructions;
        private readonly Button btnOk;

        public ESSOShowInstructionDlg(string title, string instructions, string okButtonText)
        {
            rtbInstructions = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true, BackColor = SystemColors.Window, Text = instructions };
            // Its DialogResult closes the form when it is shown with ShowDialog and makes
            // ShowDialog return OK.
            btnOk = new Button { Dock = DockStyle.Bottom, Text = okButtonText, DialogResult = DialogResult.OK };
            // The fill control is added before the bottom-docked button. WinForms docks in reverse
            // z-order, so the button takes the bottom strip first and the text fills the rest.
            Controls.Add(rtbInstructions);
            Controls.Add(btnOk);
            AcceptButton = btnOk;
            Text = title;
            ClientSize = new Size(420, 240);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
