using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.HeaterControlTest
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
        private TableLayoutPanel tblInputs;
        private Label lblInputName;
        private Label lblInputValue;
        private Label lblHeater;
        private ComboBox cboHeater;
        private Label lblCabinHeater;
        private ComboBox cboCabinHeater;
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
            this.gbxInputs = new GroupBox();
            this.tblInputs = new TableLayoutPanel();
            this.lblInputName = new Label();
            this.lblInputValue = new Label();
            this.lblHeater = new Label();
            this.cboHeater = new ComboBox();
            this.lblCabinHeater = new Label();
            this.cboCabinHeater = new ComboBox();
            this.gbxMonitors = new GroupBox();
            this.gridMonitors = new C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).BeginInit();
            this.pnlParent.SuspendLayout();
            this.gbxStatus.SuspendLayout();
            this.gbxInputs.SuspendLayout();
            this.tblInputs.SuspendLayout();
            this.gbxMonitors.SuspendLayout();
            this.SuspendLayout();

            // title and subtitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(624, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 36);
            this.lblSubtitle.Size = new Size(624, 40);

            // gbxStatus
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(608, 60);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.gbxStatus.Location = new Point(8, 84);
            this.gbxStatus.Size = new Size(624, 88);
            this.gbxStatus.Controls.Add(this.rtbStatus);

            // gbxInputs: the input grid, a header row (name, value) over the heater's and the
            // cabin heater's rows, each a name and a choice of On or Off
            this.cboHeater.Name = "cboHeater";
            this.cboHeater.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboHeater.Width = 200;
            this.cboCabinHeater.Name = "cboCabinHeater";
            this.cboCabinHeater.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboCabinHeater.Width = 200;
            foreach (Label label in new[] { this.lblInputName, this.lblInputValue, this.lblHeater, this.lblCabinHeater })
            {
                label.AutoSize = true;
                label.Anchor = AnchorStyles.Left;
            }

            this.tblInputs.ColumnCount = 2;
            this.tblInputs.RowCount = 3;
            this.tblInputs.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 300F));
            this.tblInputs.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 300F));
            this.tblInputs.Controls.Add(this.lblInputName, 0, 0);
            this.tblInputs.Controls.Add(this.lblInputValue, 1, 0);
            this.tblInputs.Controls.Add(this.lblHeater, 0, 1);
            this.tblInputs.Controls.Add(this.cboHeater, 1, 1);
            this.tblInputs.Controls.Add(this.lblCabinHeater, 0, 2);
            this.tblInputs.Controls.Add(this.cboCabinHeater, 1, 2);
            this.tblInputs.Location = new Point(8, 20);
            this.tblInputs.Size = new Size(608, 84);
            this.gbxInputs.Location = new Point(8, 180);
            this.gbxInputs.Size = new Size(624, 112);
            this.gbxInputs.Controls.Add(this.tblInputs);

            // gbxMonitors: the monitor grid (name, value, units) under its header row
            this.gridMonitors.Location = new Point(8, 20);
            this.gridMonitors.Size = new Size(608, 120);
            this.gridMonitors.Rows.Count = TestConstants.FirstMonitorRow;
            this.gridMonitors.Cols.Count = TestConstants.UnitsColumnIndex + 1;
            this.gridMonitors.Cols[TestConstants.NameColumnIndex].Width = 300;
            this.gridMonitors.Cols[TestConstants.ValueColumnIndex].Width = 200;
            this.gridMonitors.Cols[TestConstants.UnitsColumnIndex].Width = 100;
            this.gridMonitors.AllowEditing = false;
            this.gbxMonitors.Location = new Point(8, 300);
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
            this.ClientSize = new Size(640, 456);
            this.Controls.Add(this.pnlParent);
            this.Load += new System.EventHandler(this.TestView_Load);
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).EndInit();
            this.gbxMonitors.ResumeLayout(false);
            this.tblInputs.ResumeLayout(false);
            this.tblInputs.PerformLayout();
            this.gbxInputs.ResumeLayout(false);
            this.gbxStatus.ResumeLayout(false);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
