using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.ASCRCatalystColdSoakOverride
{
    public partial class ASCRCatalystColdSoakOverrideView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private GroupBox gbxInstructions;
        private RichTextBox rtbInstructions;
        private Button btnShow;
        private Button btnStartStop;
        private Button btnHelp;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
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
            this.gbxInstructions = new GroupBox();
            this.rtbInstructions = new RichTextBox();
            this.btnShow = new Button();
            this.btnStartStop = new Button();
            this.btnHelp = new Button();
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.gbxMonitors = new GroupBox();
            this.gridMonitors = new C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).BeginInit();
            this.pnlParent.SuspendLayout();
            this.gbxInstructions.SuspendLayout();
            this.gbxStatus.SuspendLayout();
            this.gbxMonitors.SuspendLayout();
            this.SuspendLayout();

            // title and subtitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(624, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 36);
            this.lblSubtitle.Size = new Size(624, 40);

            // gbxInstructions
            this.rtbInstructions.Location = new Point(8, 20);
            this.rtbInstructions.Size = new Size(500, 64);
            this.rtbInstructions.ReadOnly = true;
            this.rtbInstructions.BackColor = SystemColors.Window;
            this.btnShow.Location = new Point(516, 20);
            this.btnShow.Size = new Size(100, 28);
            this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
            this.gbxInstructions.Location = new Point(8, 84);
            this.gbxInstructions.Size = new Size(624, 92);
            this.gbxInstructions.Controls.Add(this.rtbInstructions);
            this.gbxInstructions.Controls.Add(this.btnShow);

            // the buttons
            this.btnStartStop.Location = new Point(8, 184);
            this.btnStartStop.Size = new Size(100, 28);
            this.btnStartStop.Click += new System.EventHandler(this.btnStartStop_Click);
            this.btnHelp.Location = new Point(532, 184);
            this.btnHelp.Size = new Size(100, 28);
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);

            // gbxStatus
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(608, 60);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.gbxStatus.Location = new Point(8, 220);
            this.gbxStatus.Size = new Size(624, 88);
            this.gbxStatus.Controls.Add(this.rtbStatus);

            // gbxMonitors: the monitor grid (name, value, units) under its header row
            this.gridMonitors.Location = new Point(8, 20);
            this.gridMonitors.Size = new Size(608, 120);
            this.gridMonitors.Rows.Count = ASCRCatalystColdSoakOverrideConstants.FirstMonitorRow;
            this.gridMonitors.Cols.Count = 3;
            this.gridMonitors.Cols[0].Width = 300;
            this.gridMonitors.Cols[1].Width = 200;
            this.gridMonitors.Cols[2].Width = 100;
            this.gridMonitors.AllowEditing = false;
            this.gbxMonitors.Location = new Point(8, 316);
            this.gbxMonitors.Size = new Size(624, 148);
            this.gbxMonitors.Controls.Add(this.gridMonitors);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.gbxInstructions);
            this.pnlParent.Controls.Add(this.btnStartStop);
            this.pnlParent.Controls.Add(this.btnHelp);
            this.pnlParent.Controls.Add(this.gbxStatus);
            this.pnlParent.Controls.Add(this.gbxMonitors);

            // ASCRCatalystColdSoakOverrideView
            this.ClientSize = new Size(640, 472);
            this.Controls.Add(this.pnlParent);
            this.Load += new System.EventHandler(this.ASCRCatalystColdSoakOverrideView_Load);
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).EndInit();
            this.gbxMonitors.ResumeLayout(false);
            this.gbxStatus.ResumeLayout(false);
            this.gbxInstructions.ResumeLayout(false);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
