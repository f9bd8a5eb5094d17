using System.Drawing;
using System.Windows.Forms;

namespace Torlalor.INSITE.OlmLockInGtis45
{
    public partial class OlmLockInGtis45View
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private Label lblOperatingMode;
        private Label lblOperatingModeValue;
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
        /// Creates and lays out the page's controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblTitle = new Label();
            this.lblOperatingMode = new Label();
            this.lblOperatingModeValue = new Label();
            this.rtbStatus = new RichTextBox();
            this.SuspendLayout();

            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(464, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblTitle.Text = "Open Loop Mode Lock-In";

            // the operating mode and its value, OperatingModeGapWidth apart
            this.lblOperatingMode.Location = new Point(8, 40);
            this.lblOperatingMode.Size = new Size(160, 20);
            this.lblOperatingMode.Text = "Engine Operating Mode:";
            this.lblOperatingModeValue.Location = new Point(168 + OlmLockInGtis45Constants.OperatingModeGapWidth, 40);
            this.lblOperatingModeValue.Size = new Size(200, 20);
            this.lblOperatingModeValue.Name = "lblOperatingModeValue";
            this.lblOperatingModeValue.Text = "-";

            this.rtbStatus.Location = new Point(8, 60 + OlmLockInGtis45Constants.StatusBoxGap);
            this.rtbStatus.Size = new Size(464, 60);
            this.rtbStatus.Name = "rtbStatus";
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;

            this.ClientSize = new Size(480, 136);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblOperatingMode);
            this.Controls.Add(this.lblOperatingModeValue);
            this.Controls.Add(this.rtbStatus);
            this.Text = "Open Loop Mode Lock-In";
            this.ResumeLayout(false);
        }
    }
}
