using System.Drawing;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.PowerGenTuningTest
{
    public partial class PowerGenTuningTestView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
        private GroupBox gbxParameters;
        private DataGridView gridParameters;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colUnit;
        private DataGridViewTextBoxColumn colOriginal;
        private DataGridViewTextBoxColumn colCurrent;
        private DataGridViewTextBoxColumn colNew;
        private Button btnWrite;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the page's controls.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            pnlParent = new CustomPanel();
            lblTitle = new Label();
            gbxStatus = new GroupBox();
            rtbStatus = new RichTextBox();
            gbxParameters = new GroupBox();
            gridParameters = new DataGridView();
            colName = new DataGridViewTextBoxColumn();
            colUnit = new DataGridViewTextBoxColumn();
            colOriginal = new DataGridViewTextBoxColumn();
            colCurrent = new DataGridViewTextBoxColumn();
            colNew = new DataGridViewTextBoxColumn();
            btnWrite = new Button();
            ((System.ComponentModel.ISupportInitialize)gridParameters).BeginInit();
            pnlParent.SuspendLayout();
            gbxStatus.SuspendLayout();
            gbxParameters.SuspendLayout();
            SuspendLayout();

            // lblTitle
            lblTitle.Location = new Point(8, 8);
            lblTitle.Size = new Size(624, 24);
            lblTitle.Font = new Font(Font.FontFamily, 12F, FontStyle.Bold);
            lblTitle.Text = "Power Generation Tuning Test";

            // gbxStatus
            rtbStatus.Location = new Point(8, 20);
            rtbStatus.Size = new Size(608, 44);
            rtbStatus.ReadOnly = true;
            rtbStatus.BackColor = SystemColors.Window;
            gbxStatus.Location = new Point(8, 36);
            gbxStatus.Size = new Size(624, 72);
            gbxStatus.Text = "Status";
            gbxStatus.Controls.Add(rtbStatus);

            // gbxParameters: the tunable parameters; only the new values are edited
            colName.HeaderText = "Parameter";
            colName.ReadOnly = true;
            colName.Width = 200;
            colUnit.HeaderText = "Unit";
            colUnit.ReadOnly = true;
            colUnit.Width = 60;
            colOriginal.HeaderText = "Original Value";
            colOriginal.ReadOnly = true;
            colCurrent.HeaderText = "Current Value";
            colCurrent.ReadOnly = true;
            colNew.HeaderText = "New Value";
            gridParameters.Columns.AddRange(new DataGridViewColumn[] { colName, colUnit, colOriginal, colCurrent, colNew });
            gridParameters.AllowUserToAddRows = false;
            gridParameters.AllowUserToDeleteRows = false;
            gridParameters.RowHeadersVisible = false;
            gridParameters.ShowCellToolTips = true;
            gridParameters.Location = new Point(8, 20);
            gridParameters.Size = new Size(608, 132);
            btnWrite.Location = new Point(536, 158);
            btnWrite.Size = new Size(80, 24);
            btnWrite.Text = "Write";
            btnWrite.Click += new System.EventHandler(btnWrite_Click);
            gbxParameters.Location = new Point(8, 116);
            gbxParameters.Size = new Size(624, 190);
            gbxParameters.Text = "Tunable Parameters";
            gbxParameters.Controls.Add(gridParameters);
            gbxParameters.Controls.Add(btnWrite);

            // pnlParent
            pnlParent.Dock = DockStyle.Fill;
            pnlParent.Controls.Add(lblTitle);
            pnlParent.Controls.Add(gbxStatus);
            pnlParent.Controls.Add(gbxParameters);

            // PowerGenTuningTestView
            ClientSize = new Size(640, 314);
            Text = "Power Generation Tuning Test";
            Controls.Add(pnlParent);
            ((System.ComponentModel.ISupportInitialize)gridParameters).EndInit();
            gbxParameters.ResumeLayout(false);
            gbxStatus.ResumeLayout(false);
            pnlParent.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
