using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.VGT2ElectronicActuatorInstallAndCalibration
{
    public partial class TestView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private GroupBox gbxProcedure;
        private RadioButton rbInstall;
        private RadioButton rbCalibrate;
        private CheckBox chkRetry;
        private Button btnStart;
        private Button btnStop;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
        private Panel pnlProgress;
        private ProgressBar pbProgress;
        private Label lblProgress;
        private GroupBox gbxResults;
        private C1FlexGrid gridResults;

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
            this.gbxProcedure = new GroupBox();
            this.rbInstall = new RadioButton();
            this.rbCalibrate = new RadioButton();
            this.chkRetry = new CheckBox();
            this.btnStart = new Button();
            this.btnStop = new Button();
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.pnlProgress = new Panel();
            this.pbProgress = new ProgressBar();
            this.lblProgress = new Label();
            this.gbxResults = new GroupBox();
            this.gridResults = new C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)this.gridResults).BeginInit();
            this.pnlParent.SuspendLayout();
            this.gbxProcedure.SuspendLayout();
            this.gbxStatus.SuspendLayout();
            this.pnlProgress.SuspendLayout();
            this.gbxResults.SuspendLayout();
            this.SuspendLayout();

            // title and subtitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(624, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 36);
            this.lblSubtitle.Size = new Size(624, 32);

            // gbxProcedure: install or calibrate, and retry; Start Test and Stop Test beside them
            this.rbInstall.Location = new Point(12, 20);
            this.rbInstall.Size = new Size(140, 20);
            this.rbInstall.Checked = true;
            this.rbCalibrate.Location = new Point(160, 20);
            this.rbCalibrate.Size = new Size(140, 20);
            this.chkRetry.Location = new Point(308, 20);
            this.chkRetry.Size = new Size(100, 20);
            this.chkRetry.Text = "Retry";
            this.gbxProcedure.Location = new Point(8, 72);
            this.gbxProcedure.Size = new Size(420, 48);
            this.gbxProcedure.Controls.Add(this.rbInstall);
            this.gbxProcedure.Controls.Add(this.rbCalibrate);
            this.gbxProcedure.Controls.Add(this.chkRetry);
            this.btnStart.Location = new Point(440, 88);
            this.btnStart.Size = new Size(90, 26);
            this.btnStart.Text = "Start Test";
            this.btnStart.Click += new System.EventHandler(this.BtnStart_Click);
            this.btnStop.Location = new Point(540, 88);
            this.btnStop.Size = new Size(90, 26);
            this.btnStop.Text = "Stop Test";
            this.btnStop.Enabled = false;
            this.btnStop.Click += new System.EventHandler(this.BtnStop_Click);

            // gbxStatus
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(608, 52);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.gbxStatus.Location = new Point(8, 124);
            this.gbxStatus.Size = new Size(624, 80);
            this.gbxStatus.Controls.Add(this.rtbStatus);

            // pnlProgress: shown while a step runs
            this.pbProgress.Location = new Point(0, 2);
            this.pbProgress.Size = new Size(400, 18);
            this.pbProgress.Style = ProgressBarStyle.Marquee;
            this.lblProgress.Location = new Point(408, 2);
            this.lblProgress.Size = new Size(216, 18);
            this.pnlProgress.Location = new Point(8, 208);
            this.pnlProgress.Size = new Size(624, 22);
            this.pnlProgress.Visible = false;
            this.pnlProgress.Controls.Add(this.pbProgress);
            this.pnlProgress.Controls.Add(this.lblProgress);

            // gbxResults: the results table (name, value) under its header row, the procedure first
            this.gridResults.Location = new Point(8, 20);
            this.gridResults.Size = new Size(608, 170);
            this.gridResults.Rows.Count = 9;
            this.gridResults.Cols.Count = TestConstants.ValueColumnIndex + 1;
            this.gridResults.Cols[TestConstants.NameColumnIndex].Width = 360;
            this.gridResults.Cols[TestConstants.ValueColumnIndex].Width = 240;
            this.gridResults.AllowEditing = false;
            this.gbxResults.Location = new Point(8, 234);
            this.gbxResults.Size = new Size(624, 198);
            this.gbxResults.Controls.Add(this.gridResults);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.gbxProcedure);
            this.pnlParent.Controls.Add(this.btnStart);
            this.pnlParent.Controls.Add(this.btnStop);
            this.pnlParent.Controls.Add(this.gbxStatus);
            this.pnlParent.Controls.Add(this.pnlProgress);
            this.pnlParent.Controls.Add(this.gbxResults);

            // TestView
            this.ClientSize = new Size(640, 440);
            this.Controls.Add(this.pnlParent);
            ((System.ComponentModel.ISupportInitialize)this.gridResults).EndInit();
            this.gbxResults.ResumeLayout(false);
            this.pnlProgress.ResumeLayout(false);
            this.gbxStatus.ResumeLayout(false);
            this.gbxProcedure.ResumeLayout(false);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
