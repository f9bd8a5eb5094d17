using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.AdefSystemLeakTest
{
    public partial class AdefSystemLeakTestView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblInstructions;
        private Button btnStart;
        private Button btnStop;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
        private Label lblTestEnable;
        private Label lblDoserState;
        private GroupBox gbxMonitors;
        private C1FlexGrid gridMonitor;

        /// <summary>
        /// Creates and lays out the page's controls; their texts are set when the page is
        /// initialized.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlParent = new CustomPanel();
            this.lblTitle = new Label();
            this.lblInstructions = new Label();
            this.btnStart = new Button();
            this.btnStop = new Button();
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.lblTestEnable = new Label();
            this.lblDoserState = new Label();
            this.gbxMonitors = new GroupBox();
            this.gridMonitor = new C1FlexGrid();
            this.pnlParent.SuspendLayout();
            this.gbxStatus.SuspendLayout();
            this.gbxMonitors.SuspendLayout();
            this.SuspendLayout();

            // title, instructions and the buttons
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(624, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblInstructions.Location = new Point(8, 36);
            this.lblInstructions.Size = new Size(624, 40);
            this.btnStart.Location = new Point(8, 84);
            this.btnStart.Size = new Size(100, 28);
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            this.btnStop.Location = new Point(114, 84);
            this.btnStop.Size = new Size(100, 28);
            this.btnStop.Enabled = false;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);

            // gbxStatus: the test's status, whether the ECM enables the test, the doser's state
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(608, 48);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.lblTestEnable.Location = new Point(8, 74);
            this.lblTestEnable.Size = new Size(608, 20);
            this.lblDoserState.Location = new Point(8, 96);
            this.lblDoserState.Size = new Size(608, 20);
            this.gbxStatus.Location = new Point(8, 120);
            this.gbxStatus.Size = new Size(624, 124);
            this.gbxStatus.Controls.Add(this.rtbStatus);
            this.gbxStatus.Controls.Add(this.lblTestEnable);
            this.gbxStatus.Controls.Add(this.lblDoserState);

            // gbxMonitors: the monitor grid, a row for each monitored value (name, value, units)
            this.gridMonitor.Location = new Point(8, 20);
            this.gridMonitor.Size = new Size(608, 72);
            this.gridMonitor.Rows.Count = AdefSystemLeakTestConstant.CountRow;
            this.gridMonitor.Rows.Fixed = 0;
            this.gridMonitor.Cols.Count = 3;
            this.gridMonitor.Cols.Fixed = 0;
            this.gridMonitor.Cols[AdefSystemLeakTestConstant.NameColumnIndex].Width = 300;
            this.gridMonitor.Cols[AdefSystemLeakTestConstant.ValueColumnIndex].Width = 200;
            this.gridMonitor.Cols[AdefSystemLeakTestConstant.UnitsColumnIndex].Width = 100;
            this.gridMonitor.AllowEditing = false;
            this.gbxMonitors.Location = new Point(8, 250);
            this.gbxMonitors.Size = new Size(624, 100);
            this.gbxMonitors.Controls.Add(this.gridMonitor);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblInstructions);
            this.pnlParent.Controls.Add(this.btnStart);
            this.pnlParent.Controls.Add(this.btnStop);
            this.pnlParent.Controls.Add(this.gbxStatus);
            this.pnlParent.Controls.Add(this.gbxMonitors);

            // AdefSystemLeakTestView
            this.ClientSize = new Size(640, 358);
            this.Controls.Add(this.pnlParent);
            this.gbxMonitors.ResumeLayout(false);
            this.gbxStatus.ResumeLayout(false);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
