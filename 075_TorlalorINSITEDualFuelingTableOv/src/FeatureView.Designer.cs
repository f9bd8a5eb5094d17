using System.Drawing;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.DualFuelingTableOverride
{
    public partial class FeatureView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private Button btnHelp;
        private GroupBox gbxInstructions;
        private Label lblInstructions;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
        private GroupBox gbxOverride;
        private Button btnStartStop;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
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
            this.btnHelp = new Button();
            this.gbxInstructions = new GroupBox();
            this.lblInstructions = new Label();
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.gbxOverride = new GroupBox();
            this.btnStartStop = new Button();
            this.pnlParent.SuspendLayout();
            this.gbxInstructions.SuspendLayout();
            this.gbxStatus.SuspendLayout();
            this.gbxOverride.SuspendLayout();
            this.SuspendLayout();

            // title, subtitle and help
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(516, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 36);
            this.lblSubtitle.Size = new Size(624, 40);
            this.btnHelp.Location = new Point(532, 8);
            this.btnHelp.Size = new Size(100, 28);
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);

            // gbxInstructions
            this.lblInstructions.Location = new Point(8, 20);
            this.lblInstructions.Size = new Size(608, 72);
            this.gbxInstructions.Location = new Point(8, 84);
            this.gbxInstructions.Size = new Size(624, 100);
            this.gbxInstructions.Controls.Add(this.lblInstructions);

            // gbxStatus: the feature type, the override's status and a message
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(608, 64);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.gbxStatus.Location = new Point(8, 192);
            this.gbxStatus.Size = new Size(624, 92);
            this.gbxStatus.Controls.Add(this.rtbStatus);

            // gbxOverride: Start, or Stop while the override runs
            this.btnStartStop.Location = new Point(8, 20);
            this.btnStartStop.Size = new Size(100, 28);
            this.btnStartStop.Click += new System.EventHandler(this.btnStartStop_Click);
            this.gbxOverride.Location = new Point(8, 292);
            this.gbxOverride.Size = new Size(624, 56);
            this.gbxOverride.Controls.Add(this.btnStartStop);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.OnLoadUIPage += new System.EventHandler(this.pnlParent_OnLoadUIPage);
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.btnHelp);
            this.pnlParent.Controls.Add(this.gbxInstructions);
            this.pnlParent.Controls.Add(this.gbxStatus);
            this.pnlParent.Controls.Add(this.gbxOverride);

            // FeatureView
            this.ClientSize = new Size(640, 356);
            this.Controls.Add(this.pnlParent);
            this.gbxOverride.ResumeLayout(false);
            this.gbxStatus.ResumeLayout(false);
            this.gbxInstructions.ResumeLayout(false);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
