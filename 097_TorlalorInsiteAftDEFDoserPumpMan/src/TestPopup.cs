using System.Drawing;
using System.Windows.Forms;

namespace Torlalor.Insite.AftDEFDoserPumpManualOverrideTest
{
    /// <summary>
    /// A pop-up message of the test page, shown beside it; with a button text it can be closed
    /// by the user, else the page closes it.
    /// </summary>
    internal class TestPopup : Form
    {
        public TestPopup(string title, string message, string buttonText)
        {
            this.Text = title;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(360, buttonText == null ? 80 : 116);
            this.Controls.Add(new Label { Text = message, Location = new Point(12, 12), Size = new Size(336, 60) });
            if (buttonText != null)
            {
                Button button = new Button { Text = buttonText, Location = new Point(272, 80), Size = new Size(76, 26) };
                button.Click += (sender, e) => this.Close();
                this.Controls.Add(button);
                this.AcceptButton = button;
            }
        }
    }
}
