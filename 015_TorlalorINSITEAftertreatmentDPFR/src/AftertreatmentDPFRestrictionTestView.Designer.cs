using System.Drawing;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.AftertreatmentDPFRestrictionTest
{
    public partial class AftertreatmentDPFRestrictionTestView
    {
        private System.ComponentModel.IContainer components = null;

        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private Label lblFilterCondition;
        private ComboBox cmbBoxFilterCondition;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
        private ProgressBar progressBar;
        private GroupBox gbxMonitors;
        private C1.Win.C1FlexGrid.C1FlexGrid gridMonitors;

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
            this.lblFilterCondition = new Label();
            this.cmbBoxFilterCondition = new ComboBox();
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.progressBar = new ProgressBar();
            this.gbxMonitors = new GroupBox();
            this.gridMonitors = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).BeginInit();
            this.pnlParent.SuspendLayout();
            this.SuspendLayout();

            // lblTitle, lblSubtitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(624, 22);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 11F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 32);
            this.lblSubtitle.Size = new Size(624, 20);

            // lblFilterCondition, cmbBoxFilterCondition: the filter condition the test runs under
            this.lblFilterCondition.Location = new Point(8, 63);
            this.lblFilterCondition.Size = new Size(200, 20);
            this.cmbBoxFilterCondition.Location = new Point(216, 60);
            this.cmbBoxFilterCondition.Size = new Size(240, 21);
            this.cmbBoxFilterCondition.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbBoxFilterCondition.SelectedIndexChanged += new System.EventHandler(this.cmbBoxFilterCondition_SelectedIndexChanged);

            // gbxStatus: the test's status, the progress bar while it runs
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(608, 52);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.progressBar.Location = new Point(8, 78);
            this.progressBar.Size = new Size(608, 14);
            this.progressBar.Style = ProgressBarStyle.Marquee;
            this.progressBar.Visible = false;
            this.gbxStatus.Location = new Point(8, 92);
            this.gbxStatus.Size = new Size(624, 100);
            this.gbxStatus.Controls.Add(this.rtbStatus);
            this.gbxStatus.Controls.Add(this.progressBar);

            // gbxMonitors: the monitor grid (name, value, unit), a header row and a row a monitor
            this.gridMonitors.Location = new Point(8, 20);
            this.gridMonitors.Size = new Size(608, 352);
            this.gridMonitors.Rows.Count = 1;
            this.gridMonitors.Cols.Count = AftertreatmentDPFRestrictionTestConstants.UnitsColumnIndex + 1;
            this.gridMonitors.Cols[AftertreatmentDPFRestrictionTestConstants.NameColumnIndex].Width = 340;
            this.gridMonitors.Cols[AftertreatmentDPFRestrictionTestConstants.ValueColumnIndex].Width = 150;
            this.gridMonitors.Cols[AftertreatmentDPFRestrictionTestConstants.UnitsColumnIndex].Width = 90;
            this.gridMonitors.AllowEditing = false;
            this.gbxMonitors.Location = new Point(8, 198);
            this.gbxMonitors.Size = new Size(624, 380);
            this.gbxMonitors.Controls.Add(this.gridMonitors);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.OnLoadUIPage += new System.EventHandler(this.pnlParent_OnLoadUIPage);
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.lblFilterCondition);
            this.pnlParent.Controls.Add(this.cmbBoxFilterCondition);
            this.pnlParent.Controls.Add(this.gbxStatus);
            this.pnlParent.Controls.Add(this.gbxMonitors);

            // AftertreatmentDPFRestrictionTestView
            this.ClientSize = new Size(640, 586);
            this.Controls.Add(this.pnlParent);
            this.Shown += new System.EventHandler(this.AftertreatmentDPFRestrictionTestView_Shown);
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).EndInit();
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
