using System.Drawing;
using System.Windows.Forms;

namespace Torlalor.INSITE.SNAPLDR
{
    public partial class SNAPLDRView
    {
        private Label lblTitle;
        private Label lblMessage;
        private Label lblValues;

        /// <summary>
        /// Creates and lays out the page's controls: the title, the waiting message and the
        /// display values (hidden until the page is shown); their texts come from the presenter.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lblMessage = new Label();
            this.lblValues = new Label();
            this.SuspendLayout();

            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(464, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);

            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Location = new Point(8, 40);
            this.lblMessage.Size = new Size(464, 24);

            this.lblValues.Name = "lblValues";
            this.lblValues.Location = new Point(8, 40);
            this.lblValues.Size = new Size(464, 120);
            this.lblValues.Visible = false;

            this.ClientSize = new Size(480, 176);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lblValues);
            this.ResumeLayout(false);
        }
    }
}
