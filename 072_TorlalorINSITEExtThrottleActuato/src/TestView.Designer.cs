using System.Drawing;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.ExtThrottleActuatorInstallCalibrateTest
{
    public partial class TestView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private GroupBox gbxInputs;
        private Label lblTestMode;
        private ComboBox cmbTestMode;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the page's controls; their texts are set when the page loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlParent = new CustomPanel();
            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.gbxInputs = new GroupBox();
            this.lblTestMode = new Label();
            this.cmbTestMode = new ComboBox();
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.pnlParent.SuspendLayout();
            this.gbxInputs.SuspendLayout();
            this.gbxStatus.SuspendLayout();
            this.SuspendLayout();

            // title and subtitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(624, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 36);
            this.lblSubtitle.Size = new Size(624, 40);

            // gbxInputs: the test mode drop-down under its label
            this.lblTestMode.Location = new Point(8, 24);
            this.lblTestMode.Size = new Size(120, 20);
            this.cmbTestMode.Location = new Point(136, 20);
            this.cmbTestMode.Size = new Size(200, 21);
            this.cmbTestMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.gbxInputs.Location = new Point(8, 84);
            this.gbxInputs.Size = new Size(624, 56);
            this.gbxInputs.Controls.Add(this.lblTestMode);
            this.gbxInputs.Controls.Add(this.cmbTestMode);

            // gbxStatus
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(608, 60);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.gbxStatus.Location = new Point(8, 148);
            this.gbxStatus.Size = new Size(624, 88);
            this.gbxStatus.Controls.Add(this.rtbStatus);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.gbxInputs);
            this.pnlParent.Controls.Add(this.gbxStatus);

            // TestView
            this.ClientSize = new Size(640, 244);
            this.Controls.Add(this.pnlParent);
            this.Load += new System.EventHandler(this.TestView_Load);
            this.gbxStatus.ResumeLayout(false);
            this.gbxInputs.ResumeLayout(false);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
