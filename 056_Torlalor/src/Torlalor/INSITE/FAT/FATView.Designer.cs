using System.Drawing;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.FAT
{
    public partial class FATView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private GroupBox gbxInstructions;
        private Label lblInstructions;
        private Button btnShow;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
        private ProgressBar pbrPercent;
        private Label lblPercent;
        private Button btnStart;
        private Button btnBack;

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
            this.gbxInstructions = new GroupBox();
            this.lblInstructions = new Label();
            this.btnShow = new Button();
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.pbrPercent = new ProgressBar();
            this.lblPercent = new Label();
            this.btnStart = new Button();
            this.btnBack = new Button();
            this.pnlParent.SuspendLayout();
            this.gbxInstructions.SuspendLayout();
            this.gbxStatus.SuspendLayout();
            this.SuspendLayout();

            // title and subtitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(624, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 36);
            this.lblSubtitle.Size = new Size(624, 32);

            // gbxInstructions: the instructions and Show
            this.lblInstructions.Location = new Point(8, 20);
            this.lblInstructions.Size = new Size(520, 40);
            this.btnShow.Location = new Point(536, 24);
            this.btnShow.Size = new Size(80, 24);
            this.btnShow.Click += new System.EventHandler(this.BtnShow_Click);
            this.gbxInstructions.Location = new Point(8, 72);
            this.gbxInstructions.Size = new Size(624, 68);
            this.gbxInstructions.Controls.Add(this.lblInstructions);
            this.gbxInstructions.Controls.Add(this.btnShow);

            // gbxStatus: the status area, the share completed
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(608, 96);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.pbrPercent.Location = new Point(8, 124);
            this.pbrPercent.Size = new Size(540, 20);
            this.lblPercent.Location = new Point(556, 126);
            this.lblPercent.Size = new Size(60, 20);
            this.gbxStatus.Location = new Point(8, 148);
            this.gbxStatus.Size = new Size(624, 154);
            this.gbxStatus.Controls.Add(this.rtbStatus);
            this.gbxStatus.Controls.Add(this.pbrPercent);
            this.gbxStatus.Controls.Add(this.lblPercent);

            // the start/stop and back buttons
            this.btnStart.Location = new Point(472, 310);
            this.btnStart.Size = new Size(76, 26);
            this.btnStart.Click += new System.EventHandler(this.BtnStart_Click);
            this.btnBack.Location = new Point(556, 310);
            this.btnBack.Size = new Size(76, 26);
            this.btnBack.Click += new System.EventHandler(this.BtnBack_Click);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.gbxInstructions);
            this.pnlParent.Controls.Add(this.gbxStatus);
            this.pnlParent.Controls.Add(this.btnStart);
            this.pnlParent.Controls.Add(this.btnBack);

            // FATView
            this.ClientSize = new Size(640, 344);
            this.Controls.Add(this.pnlParent);
            this.Load += new System.EventHandler(this.FATView_Load);
            this.gbxStatus.ResumeLayout(false);
            this.gbxInstructions.ResumeLayout(false);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
