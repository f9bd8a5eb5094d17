using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.ThermalManagementSystemManualDeaeration
{
    public partial class TestView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
        private PictureBox picRunning;
        private ProgressBar progressBar;
        private GroupBox gbxInputs;
        private Label lblPump1;
        private Label lblPump2;
        private Label lblPump3;
        private Label lblPump5;
        private TextBox txtPump1;
        private TextBox txtPump2;
        private TextBox txtPump3;
        private TextBox txtPump5;
        private Label lblPump1Unit;
        private Label lblPump2Unit;
        private Label lblPump3Unit;
        private Label lblPump5Unit;
        private GroupBox gbxMonitors;
        private C1FlexGrid gridMonitors;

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
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.picRunning = new PictureBox();
            this.progressBar = new ProgressBar();
            this.gbxInputs = new GroupBox();
            this.lblPump1 = new Label();
            this.lblPump2 = new Label();
            this.lblPump3 = new Label();
            this.lblPump5 = new Label();
            this.txtPump1 = new TextBox();
            this.txtPump2 = new TextBox();
            this.txtPump3 = new TextBox();
            this.txtPump5 = new TextBox();
            this.lblPump1Unit = new Label();
            this.lblPump2Unit = new Label();
            this.lblPump3Unit = new Label();
            this.lblPump5Unit = new Label();
            this.gbxMonitors = new GroupBox();
            this.gridMonitors = new C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).BeginInit();
            this.pnlParent.SuspendLayout();
            this.gbxStatus.SuspendLayout();
            this.gbxInputs.SuspendLayout();
            this.gbxMonitors.SuspendLayout();
            this.SuspendLayout();

            // title and subtitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(624, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 36);
            this.lblSubtitle.Size = new Size(624, 40);

            // gbxStatus: the status, the running icon and the progress bar shown while the test runs
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(568, 44);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.picRunning.Location = new Point(584, 20);
            this.picRunning.Size = new Size(32, 32);
            this.picRunning.Image = SystemIcons.Information.ToBitmap();
            this.picRunning.Visible = false;
            this.progressBar.Location = new Point(8, 68);
            this.progressBar.Size = new Size(608, 12);
            this.progressBar.Style = ProgressBarStyle.Marquee;
            this.progressBar.Visible = false;
            this.gbxStatus.Location = new Point(8, 84);
            this.gbxStatus.Size = new Size(624, 88);
            this.gbxStatus.Controls.Add(this.rtbStatus);
            this.gbxStatus.Controls.Add(this.picRunning);
            this.gbxStatus.Controls.Add(this.progressBar);

            // gbxInputs: a row a pump (name, speed command, unit)
            Label[] names = { this.lblPump1, this.lblPump2, this.lblPump3, this.lblPump5 };
            TextBox[] commands = { this.txtPump1, this.txtPump2, this.txtPump3, this.txtPump5 };
            Label[] units = { this.lblPump1Unit, this.lblPump2Unit, this.lblPump3Unit, this.lblPump5Unit };
            for (int row = 0; row < commands.Length; row++)
            {
                int top = 22 + (row * 28);
                names[row].Location = new Point(8, top + 3);
                names[row].Size = new Size(360, 20);
                commands[row].Name = "txtPump" + (row == 3 ? 5 : row + 1);
                commands[row].Location = new Point(376, top);
                commands[row].Size = new Size(80, 20);
                commands[row].Text = "0";
                units[row].Location = new Point(464, top + 3);
                units[row].Size = new Size(60, 20);
                this.gbxInputs.Controls.Add(names[row]);
                this.gbxInputs.Controls.Add(commands[row]);
                this.gbxInputs.Controls.Add(units[row]);
            }

            this.gbxInputs.Location = new Point(8, 180);
            this.gbxInputs.Size = new Size(624, 136);

            // gbxMonitors: the monitor grid (name, value, units) under its header row
            this.gridMonitors.Location = new Point(8, 20);
            this.gridMonitors.Size = new Size(608, 120);
            this.gridMonitors.Rows.Count = 1;
            this.gridMonitors.Cols.Count = TestConstants.UnitsColumnIndex + 1;
            this.gridMonitors.Cols[TestConstants.NameColumnIndex].Width = 300;
            this.gridMonitors.Cols[TestConstants.ValueColumnIndex].Width = 200;
            this.gridMonitors.Cols[TestConstants.UnitsColumnIndex].Width = 100;
            this.gridMonitors.AllowEditing = false;
            this.gbxMonitors.Location = new Point(8, 324);
            this.gbxMonitors.Size = new Size(624, 148);
            this.gbxMonitors.Controls.Add(this.gridMonitors);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.gbxStatus);
            this.pnlParent.Controls.Add(this.gbxInputs);
            this.pnlParent.Controls.Add(this.gbxMonitors);

            // TestView
            this.ClientSize = new Size(640, 480);
            this.Controls.Add(this.pnlParent);
            this.Load += new System.EventHandler(this.TestView_Load);
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).EndInit();
            this.gbxMonitors.ResumeLayout(false);
            this.gbxInputs.ResumeLayout(false);
            this.gbxStatus.ResumeLayout(false);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
