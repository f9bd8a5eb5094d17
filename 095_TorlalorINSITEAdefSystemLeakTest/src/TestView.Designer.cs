using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.AdefSystemLeakTestVer2
{
    public partial class TestView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private Button btnStart;
        private Button btnStop;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
        private GroupBox gbxMonitors;
        private C1FlexGrid grdMonitors;
        private Label lblTimer;
        private Label lblTimeRemaining;
        private ProgressBar prgTime;
        private Timer tmrTest;

        /// <summary>
        /// Creates and lays out the page's controls; their texts are set when the page starts.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlParent = new CustomPanel();
            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.btnStart = new Button();
            this.btnStop = new Button();
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.gbxMonitors = new GroupBox();
            this.grdMonitors = new C1FlexGrid();
            this.lblTimer = new Label();
            this.lblTimeRemaining = new Label();
            this.prgTime = new ProgressBar();
            this.tmrTest = new Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)this.grdMonitors).BeginInit();
            this.pnlParent.SuspendLayout();
            this.gbxStatus.SuspendLayout();
            this.gbxMonitors.SuspendLayout();
            this.SuspendLayout();

            // title and subtitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(624, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 36);
            this.lblSubtitle.Size = new Size(624, 40);

            // Start and Stop
            this.btnStart.Location = new Point(8, 84);
            this.btnStart.Size = new Size(100, 28);
            this.btnStart.Enabled = false;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            this.btnStop.Location = new Point(116, 84);
            this.btnStop.Size = new Size(100, 28);
            this.btnStop.Enabled = false;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);

            // the time the doser has to prime
            this.lblTimer.Location = new Point(240, 90);
            this.lblTimer.Size = new Size(150, 20);
            this.lblTimeRemaining.Location = new Point(392, 90);
            this.lblTimeRemaining.Size = new Size(90, 20);
            this.prgTime.Location = new Point(488, 88);
            this.prgTime.Size = new Size(144, 20);
            this.prgTime.Maximum = TestConstants.PrimedTimeLimit;
            this.tmrTest.Interval = TestConstants.MonitorUpdateRate;
            this.tmrTest.Tick += new System.EventHandler(this.tmrTest_Tick);

            // gbxStatus
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(608, 60);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.gbxStatus.Location = new Point(8, 120);
            this.gbxStatus.Size = new Size(624, 88);
            this.gbxStatus.Controls.Add(this.rtbStatus);

            // gbxMonitors: the monitor grid (name, value, unit) under a heading row
            this.grdMonitors.Location = new Point(8, 20);
            this.grdMonitors.Size = new Size(608, 100);
            this.grdMonitors.Cols.Count = 3;
            this.grdMonitors.Rows.Count = 1;
            this.grdMonitors.Rows.Fixed = 1;
            this.grdMonitors.Cols[TestConstants.NameColumnIndex].Width = 300;
            this.grdMonitors.Cols[TestConstants.ValueColumnIndex].Width = 200;
            this.grdMonitors.Cols[TestConstants.UnitsColumnIndex].Width = 100;
            this.grdMonitors.AllowEditing = false;
            this.gbxMonitors.Location = new Point(8, 216);
            this.gbxMonitors.Size = new Size(624, 128);
            this.gbxMonitors.Controls.Add(this.grdMonitors);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.btnStart);
            this.pnlParent.Controls.Add(this.btnStop);
            this.pnlParent.Controls.Add(this.lblTimer);
            this.pnlParent.Controls.Add(this.lblTimeRemaining);
            this.pnlParent.Controls.Add(this.prgTime);
            this.pnlParent.Controls.Add(this.gbxStatus);
            this.pnlParent.Controls.Add(this.gbxMonitors);

            // TestView
            this.ClientSize = new Size(640, 352);
            this.Controls.Add(this.pnlParent);
            this.Load += new System.EventHandler(this.TestView_Load);
            ((System.ComponentModel.ISupportInitialize)this.grdMonitors).EndInit();
            this.gbxMonitors.ResumeLayout(false);
            this.gbxStatus.ResumeLayout(false);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
