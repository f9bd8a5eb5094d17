using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.SingleBankCutoutTest
{
    public partial class SingleBankCutoutTestView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblInstructions;
        private GroupBox gbxSettings;
        private Label lblBank;
        private ComboBox cboBank;
        private Label lblMaxTime;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
        private GroupBox gbxMonitors;
        private C1FlexGrid gridMonitors;

        /// <summary>
        /// Creates and lays out the page's controls; their texts are set in Init.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlParent = new CustomPanel();
            this.lblTitle = new Label();
            this.lblInstructions = new Label();
            this.gbxSettings = new GroupBox();
            this.lblBank = new Label();
            this.cboBank = new ComboBox();
            this.lblMaxTime = new Label();
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.gbxMonitors = new GroupBox();
            this.gridMonitors = new C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).BeginInit();
            this.pnlParent.SuspendLayout();
            this.gbxSettings.SuspendLayout();
            this.gbxStatus.SuspendLayout();
            this.gbxMonitors.SuspendLayout();
            this.SuspendLayout();

            // title and instructions
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(624, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblInstructions.Location = new Point(8, 36);
            this.lblInstructions.Size = new Size(624, 40);

            // gbxSettings: the bank to cut out and the max time
            this.lblBank.Location = new Point(8, 24);
            this.lblBank.Size = new Size(200, 20);
            this.cboBank.Location = new Point(216, 20);
            this.cboBank.Size = new Size(160, 24);
            this.cboBank.DropDownStyle = ComboBoxStyle.DropDownList;
            this.lblMaxTime.Location = new Point(8, 52);
            this.lblMaxTime.Size = new Size(608, 20);
            this.gbxSettings.Location = new Point(8, 80);
            this.gbxSettings.Size = new Size(624, 80);
            this.gbxSettings.Controls.Add(this.lblBank);
            this.gbxSettings.Controls.Add(this.cboBank);
            this.gbxSettings.Controls.Add(this.lblMaxTime);

            // gbxStatus
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(608, 56);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.gbxStatus.Location = new Point(8, 168);
            this.gbxStatus.Size = new Size(624, 84);
            this.gbxStatus.Controls.Add(this.rtbStatus);

            // gbxMonitors: one row, the engine speed (name, value, units)
            this.gridMonitors.Location = new Point(8, 20);
            this.gridMonitors.Size = new Size(608, 28);
            this.gridMonitors.Rows.Fixed = 0;
            this.gridMonitors.Cols.Fixed = 0;
            this.gridMonitors.Rows.Count = 1;
            this.gridMonitors.Cols.Count = 3;
            this.gridMonitors.Cols[SingleBankCutoutTestConstants.ColumnIndexName].Width = 300;
            this.gridMonitors.Cols[SingleBankCutoutTestConstants.ColumnIndexValue].Width = 200;
            this.gridMonitors.Cols[SingleBankCutoutTestConstants.ColumnIndexUnits].Width = 100;
            this.gridMonitors.AllowEditing = false;
            this.gbxMonitors.Location = new Point(8, 260);
            this.gbxMonitors.Size = new Size(624, 56);
            this.gbxMonitors.Controls.Add(this.gridMonitors);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblInstructions);
            this.pnlParent.Controls.Add(this.gbxSettings);
            this.pnlParent.Controls.Add(this.gbxStatus);
            this.pnlParent.Controls.Add(this.gbxMonitors);

            // SingleBankCutoutTestView
            this.ClientSize = new Size(640, 324);
            this.Controls.Add(this.pnlParent);
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).EndInit();
            this.gbxMonitors.ResumeLayout(false);
            this.gbxStatus.ResumeLayout(false);
            this.gbxSettings.ResumeLayout(false);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
