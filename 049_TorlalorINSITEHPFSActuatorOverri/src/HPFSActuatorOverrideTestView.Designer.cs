using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.HPFSActuatorOverrideTest
{
    public partial class HPFSActuatorOverrideTestView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private GroupBox gbxPrecondition;
        private Label lblInstructions;
        private Button btnShow;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
        private GroupBox gbxPowerMode;
        private RadioButton rdoLow;
        private RadioButton rdoMedium;
        private RadioButton rdoHigh;
        private Button btnApply;
        private GroupBox gbxMonitors;
        private C1FlexGrid gridMonitors;

        /// <summary>
        /// Creates and lays out the page's controls; their texts are set when the page is
        /// initialized, but for the monitor grid's header row.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlParent = new CustomPanel();
            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.gbxPrecondition = new GroupBox();
            this.lblInstructions = new Label();
            this.btnShow = new Button();
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.gbxPowerMode = new GroupBox();
            this.rdoLow = new RadioButton();
            this.rdoMedium = new RadioButton();
            this.rdoHigh = new RadioButton();
            this.btnApply = new Button();
            this.gbxMonitors = new GroupBox();
            this.gridMonitors = new C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).BeginInit();
            this.pnlParent.SuspendLayout();
            this.gbxPrecondition.SuspendLayout();
            this.gbxStatus.SuspendLayout();
            this.gbxPowerMode.SuspendLayout();
            this.gbxMonitors.SuspendLayout();
            this.SuspendLayout();

            // title and subtitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(624, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 36);
            this.lblSubtitle.Size = new Size(624, 20);

            // gbxPrecondition: the instructions and Show, which checks the precondition again
            this.lblInstructions.Location = new Point(8, 20);
            this.lblInstructions.Size = new Size(512, 56);
            this.btnShow.Location = new Point(536, 34);
            this.btnShow.Size = new Size(80, 24);
            this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
            this.gbxPrecondition.Location = new Point(8, 60);
            this.gbxPrecondition.Size = new Size(624, 84);
            this.gbxPrecondition.Controls.Add(this.lblInstructions);
            this.gbxPrecondition.Controls.Add(this.btnShow);

            // gbxStatus: the status
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(608, 48);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.gbxStatus.Location = new Point(8, 152);
            this.gbxStatus.Size = new Size(624, 76);
            this.gbxStatus.Controls.Add(this.rtbStatus);

            // gbxPowerMode: the power modes and Apply
            this.rdoLow.Location = new Point(16, 22);
            this.rdoLow.Size = new Size(120, 24);
            this.rdoMedium.Location = new Point(152, 22);
            this.rdoMedium.Size = new Size(120, 24);
            this.rdoHigh.Location = new Point(288, 22);
            this.rdoHigh.Size = new Size(120, 24);
            this.btnApply.Location = new Point(536, 22);
            this.btnApply.Size = new Size(80, 24);
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            this.gbxPowerMode.Location = new Point(8, 236);
            this.gbxPowerMode.Size = new Size(624, 56);
            this.gbxPowerMode.Controls.Add(this.rdoLow);
            this.gbxPowerMode.Controls.Add(this.rdoMedium);
            this.gbxPowerMode.Controls.Add(this.rdoHigh);
            this.gbxPowerMode.Controls.Add(this.btnApply);

            // gbxMonitors: the monitor grid (name, value, units) under its header row
            this.gridMonitors.Location = new Point(8, 20);
            this.gridMonitors.Size = new Size(608, 112);
            this.gridMonitors.Rows.Count = 1;
            this.gridMonitors.Cols.Count = 3;
            this.gridMonitors.Cols[HPFSActuatorOverrideTestConstants.NameColumnIndex].Width = 300;
            this.gridMonitors.Cols[HPFSActuatorOverrideTestConstants.ValueColumnIndex].Width = 200;
            this.gridMonitors.Cols[HPFSActuatorOverrideTestConstants.UnitsColumnIndex].Width = 100;
            this.gridMonitors[0, HPFSActuatorOverrideTestConstants.NameColumnIndex] = "Parameter";
            this.gridMonitors[0, HPFSActuatorOverrideTestConstants.ValueColumnIndex] = "Value";
            this.gridMonitors[0, HPFSActuatorOverrideTestConstants.UnitsColumnIndex] = "Units";
            this.gridMonitors.AllowEditing = false;
            this.gbxMonitors.Location = new Point(8, 300);
            this.gbxMonitors.Size = new Size(624, 140);
            this.gbxMonitors.Controls.Add(this.gridMonitors);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.gbxPrecondition);
            this.pnlParent.Controls.Add(this.gbxStatus);
            this.pnlParent.Controls.Add(this.gbxPowerMode);
            this.pnlParent.Controls.Add(this.gbxMonitors);

            // HPFSActuatorOverrideTestView
            this.ClientSize = new Size(640, 448);
            this.Controls.Add(this.pnlParent);
            this.Load += new System.EventHandler(this.HPFSActuatorOverrideTestView_Load);
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).EndInit();
            this.gbxMonitors.ResumeLayout(false);
            this.gbxPowerMode.ResumeLayout(false);
            this.gbxStatus.ResumeLayout(false);
            this.gbxPrecondition.ResumeLayout(false);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
