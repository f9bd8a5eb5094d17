using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.AftertreatmentInducementWitnessTest;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.JALNOTEC.AftertreatmentInducementWitnessTest
{
    public partial class TestView
    {
        private System.ComponentModel.IContainer components = null;

        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
        private GroupBox gbxInputs;
        private Label lblTestMode;
        private Label lblTestTime;
        private Label lblInducementType;
        private Label lblInducementSeverity;
        private ComboBox cmbTestMode;
        private DateTimePicker dtpTestTime;
        private ComboBox cmbInducementType;
        private ComboBox cmbInducementSeverity;
        private ToolTip toolTip;
        private GroupBox gbxMonitors;
        private C1FlexGrid gridMonitors;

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
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.gbxInputs = new GroupBox();
            this.lblTestMode = new Label();
            this.lblTestTime = new Label();
            this.lblInducementType = new Label();
            this.lblInducementSeverity = new Label();
            this.cmbTestMode = new ComboBox();
            this.dtpTestTime = new DateTimePicker();
            this.cmbInducementType = new ComboBox();
            this.cmbInducementSeverity = new ComboBox();
            this.toolTip = new ToolTip(this.components);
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

            // gbxStatus: the inducement response the ECM reports
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(608, 44);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.gbxStatus.Location = new Point(8, 80);
            this.gbxStatus.Size = new Size(624, 72);
            this.gbxStatus.Controls.Add(this.rtbStatus);

            // gbxInputs: a label and a choice a row
            this.lblTestMode.Location = new Point(8, 24);
            this.lblTestMode.Size = new Size(200, 20);
            this.cmbTestMode.Name = "cmbTestMode";
            this.cmbTestMode.Location = new Point(216, 20);
            this.cmbTestMode.Size = new Size(240, 21);
            this.cmbTestMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbTestMode.SelectedIndexChanged += new System.EventHandler(this.CmbTestMode_SelectedIndexChanged);
            this.lblTestTime.Location = new Point(8, 52);
            this.lblTestTime.Size = new Size(200, 20);
            this.dtpTestTime.Name = "dtpTestTime";
            this.dtpTestTime.Location = new Point(216, 48);
            this.dtpTestTime.Size = new Size(120, 20);
            this.dtpTestTime.Format = DateTimePickerFormat.Custom;
            this.dtpTestTime.CustomFormat = "HH:mm:ss";
            this.dtpTestTime.ShowUpDown = true;
            this.dtpTestTime.Value = System.DateTime.Today;
            this.dtpTestTime.ValueChanged += new System.EventHandler(this.DtpTestTime_ValueChanged);
            this.lblInducementType.Location = new Point(8, 80);
            this.lblInducementType.Size = new Size(200, 20);
            this.cmbInducementType.Name = "cmbInducementType";
            this.cmbInducementType.Location = new Point(216, 76);
            this.cmbInducementType.Size = new Size(240, 21);
            this.cmbInducementType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbInducementType.SelectedIndexChanged += new System.EventHandler(this.CmbInducementType_SelectedIndexChanged);
            this.lblInducementSeverity.Location = new Point(8, 108);
            this.lblInducementSeverity.Size = new Size(200, 20);
            this.cmbInducementSeverity.Name = "cmbInducementSeverity";
            this.cmbInducementSeverity.Location = new Point(216, 104);
            this.cmbInducementSeverity.Size = new Size(240, 21);
            this.cmbInducementSeverity.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbInducementSeverity.SelectedIndexChanged += new System.EventHandler(this.CmbInducementSeverity_SelectedIndexChanged);
            this.gbxInputs.Location = new Point(8, 160);
            this.gbxInputs.Size = new Size(624, 136);
            this.gbxInputs.Controls.Add(this.lblTestMode);
            this.gbxInputs.Controls.Add(this.cmbTestMode);
            this.gbxInputs.Controls.Add(this.lblTestTime);
            this.gbxInputs.Controls.Add(this.dtpTestTime);
            this.gbxInputs.Controls.Add(this.lblInducementType);
            this.gbxInputs.Controls.Add(this.cmbInducementType);
            this.gbxInputs.Controls.Add(this.lblInducementSeverity);
            this.gbxInputs.Controls.Add(this.cmbInducementSeverity);

            // gbxMonitors: the monitor grid (name, value, unit) under its header row
            this.gridMonitors.Location = new Point(8, 20);
            this.gridMonitors.Size = new Size(608, 96);
            this.gridMonitors.Rows.Count = TestConstants.RoWOfMonitorParamater1;
            this.gridMonitors.Cols.Count = TestConstants.UnitsColumnIndex + 1;
            this.gridMonitors.Cols[TestConstants.NameColumnIndex].Width = 300;
            this.gridMonitors.Cols[TestConstants.ValueColumnIndex].Width = 200;
            this.gridMonitors.Cols[TestConstants.UnitsColumnIndex].Width = 100;
            this.gridMonitors.AllowEditing = false;
            this.gbxMonitors.Location = new Point(8, 304);
            this.gbxMonitors.Size = new Size(624, 124);
            this.gbxMonitors.Controls.Add(this.gridMonitors);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.gbxStatus);
            this.pnlParent.Controls.Add(this.gbxInputs);
            this.pnlParent.Controls.Add(this.gbxMonitors);

            // TestView
            this.ClientSize = new Size(640, 436);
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
