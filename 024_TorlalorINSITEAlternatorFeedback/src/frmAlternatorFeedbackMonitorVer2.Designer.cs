using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.AlternatorFeedbackMonitorVer2
{
    public partial class frmAlternatorFeedbackMonitorVer2
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private Button btnHelp;
        private Button btnExtractData;
        private Label lblResetType;
        private ComboBox cmbResetType;
        private Button btnReset;
        private GroupBox gbxStatus;
        private TextBox txtStatus;
        private GroupBox gbxMonitor;
        private C1FlexGrid gridMonitor;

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
            this.btnExtractData = new Button();
            this.lblResetType = new Label();
            this.cmbResetType = new ComboBox();
            this.btnReset = new Button();
            this.gbxStatus = new GroupBox();
            this.txtStatus = new TextBox();
            this.gbxMonitor = new GroupBox();
            this.gridMonitor = new C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)this.gridMonitor).BeginInit();
            this.pnlParent.SuspendLayout();
            this.gbxStatus.SuspendLayout();
            this.gbxMonitor.SuspendLayout();
            this.SuspendLayout();

            // title, subtitle, help and extract data
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(408, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 36);
            this.lblSubtitle.Size = new Size(624, 40);
            this.btnHelp.Location = new Point(424, 8);
            this.btnHelp.Size = new Size(100, 28);
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            this.btnExtractData.Location = new Point(532, 8);
            this.btnExtractData.Size = new Size(100, 28);
            this.btnExtractData.Click += new System.EventHandler(this.btnExtractData_Click);

            // the counters to reset and Reset
            this.lblResetType.Location = new Point(8, 88);
            this.lblResetType.Size = new Size(200, 20);
            this.cmbResetType.Name = "cmbResetType";
            this.cmbResetType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbResetType.Location = new Point(216, 84);
            this.cmbResetType.Size = new Size(300, 24);
            this.btnReset.Location = new Point(532, 82);
            this.btnReset.Size = new Size(100, 28);
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);

            // gbxStatus
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.Location = new Point(8, 20);
            this.txtStatus.Size = new Size(608, 44);
            this.txtStatus.Multiline = true;
            this.txtStatus.ReadOnly = true;
            this.gbxStatus.Location = new Point(8, 120);
            this.gbxStatus.Size = new Size(624, 72);
            this.gbxStatus.Controls.Add(this.txtStatus);

            // gbxMonitor: parameter, value, unit under a header row
            this.gridMonitor.Location = new Point(8, 20);
            this.gridMonitor.Size = new Size(608, 164);
            this.gridMonitor.Rows.Count = 1;
            this.gridMonitor.Rows.Fixed = 1;
            this.gridMonitor.Cols.Count = 3;
            this.gridMonitor.Cols.Fixed = 0;
            this.gridMonitor.Cols[0].Width = 360;
            this.gbxMonitor.Location = new Point(8, 200);
            this.gbxMonitor.Size = new Size(624, 192);
            this.gbxMonitor.Controls.Add(this.gridMonitor);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.btnHelp);
            this.pnlParent.Controls.Add(this.btnExtractData);
            this.pnlParent.Controls.Add(this.lblResetType);
            this.pnlParent.Controls.Add(this.cmbResetType);
            this.pnlParent.Controls.Add(this.btnReset);
            this.pnlParent.Controls.Add(this.gbxStatus);
            this.pnlParent.Controls.Add(this.gbxMonitor);

            // frmAlternatorFeedbackMonitorVer2
            this.ClientSize = new Size(640, 400);
            this.Controls.Add(this.pnlParent);
            this.Load += new System.EventHandler(this.frmAlternatorFeedbackMonitorVer2_Load);
            ((System.ComponentModel.ISupportInitialize)this.gridMonitor).EndInit();
            this.gbxStatus.ResumeLayout(false);
            this.gbxStatus.PerformLayout();
            this.gbxMonitor.ResumeLayout(false);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
