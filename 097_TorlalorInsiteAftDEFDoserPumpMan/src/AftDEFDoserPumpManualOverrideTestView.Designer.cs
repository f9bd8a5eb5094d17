using System.Drawing;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.Insite.AftDEFDoserPumpManualOverrideTest
{
    public partial class AftDEFDoserPumpManualOverrideTestView
    {
        private System.ComponentModel.IContainer components = null;

        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private GroupBox gbxInputs;
        private RadioButton rbMode1;
        private RadioButton rbMode2;
        private RadioButton rbMode3;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
        private GroupBox gbxMonitors;
        private C1.Win.C1FlexGrid.C1FlexGrid gridMonitors;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel lblStatusLog;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the page's controls; their texts come from the presenter.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlParent = new CustomPanel();
            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.gbxInputs = new GroupBox();
            this.rbMode1 = new RadioButton();
            this.rbMode2 = new RadioButton();
            this.rbMode3 = new RadioButton();
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.gbxMonitors = new GroupBox();
            this.gridMonitors = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.statusStrip = new StatusStrip();
            this.lblStatusLog = new ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).BeginInit();
            this.pnlParent.SuspendLayout();
            this.SuspendLayout();

            // lblTitle, lblSubtitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(624, 22);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 11F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 32);
            this.lblSubtitle.Size = new Size(624, 20);

            // gbxInputs: the test mode, one of three
            this.rbMode1.Location = new Point(12, 20);
            this.rbMode1.Size = new Size(190, 22);
            this.rbMode1.Tag = TestMode.Mode1_ND;
            this.rbMode1.CheckedChanged += new System.EventHandler(this.rbMode_CheckedChanged);
            this.rbMode2.Location = new Point(212, 20);
            this.rbMode2.Size = new Size(190, 22);
            this.rbMode2.Tag = TestMode.Mode2_PD;
            this.rbMode2.CheckedChanged += new System.EventHandler(this.rbMode_CheckedChanged);
            this.rbMode3.Location = new Point(412, 20);
            this.rbMode3.Size = new Size(190, 22);
            this.rbMode3.Tag = TestMode.Mode3_MD;
            this.rbMode3.CheckedChanged += new System.EventHandler(this.rbMode_CheckedChanged);
            this.gbxInputs.Location = new Point(8, 58);
            this.gbxInputs.Size = new Size(624, 52);
            this.gbxInputs.Controls.Add(this.rbMode1);
            this.gbxInputs.Controls.Add(this.rbMode2);
            this.gbxInputs.Controls.Add(this.rbMode3);

            // gbxStatus: the test's status
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(608, 48);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.gbxStatus.Location = new Point(8, 116);
            this.gbxStatus.Size = new Size(624, 76);
            this.gbxStatus.Controls.Add(this.rtbStatus);

            // gbxMonitors: the monitor grid (name, value, unit), a header row and a row a parameter
            this.gridMonitors.Location = new Point(8, 20);
            this.gridMonitors.Size = new Size(608, 196);
            this.gridMonitors.Rows.Count = TestConstants.RowOf_AftDEFPressureAverageValue + 1;
            this.gridMonitors.Cols.Count = TestConstants.UnitsColumnIndex + 1;
            this.gridMonitors.Cols[TestConstants.NameColumnIndex].Width = 320;
            this.gridMonitors.Cols[TestConstants.ValueColumnIndex].Width = 160;
            this.gridMonitors.Cols[TestConstants.UnitsColumnIndex].Width = 100;
            this.gridMonitors.AllowEditing = false;
            this.gbxMonitors.Location = new Point(8, 198);
            this.gbxMonitors.Size = new Size(624, 224);
            this.gbxMonitors.Controls.Add(this.gridMonitors);

            // statusStrip: the status log
            this.statusStrip.Items.Add(this.lblStatusLog);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.OnLoadUIPage += new System.EventHandler(this.pnlParent_OnLoadUIPage);
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.gbxInputs);
            this.pnlParent.Controls.Add(this.gbxStatus);
            this.pnlParent.Controls.Add(this.gbxMonitors);

            // AftDEFDoserPumpManualOverrideTestView
            this.ClientSize = new Size(640, 454);
            this.Controls.Add(this.pnlParent);
            this.Controls.Add(this.statusStrip);
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).EndInit();
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
