using System.Drawing;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.IgnitionSystemOverrideTest
{
    public partial class TestView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblSubtitle;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
        private GroupBox gbxCoils;
        private DataGridView gridCoils;
        private DataGridViewTextBoxColumn colCoil;
        private DataGridViewComboBoxColumn colState;
        private Button btnSelectAll;
        private Button btnRestoreAll;
        private RichTextBox rtbLog;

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
            this.lblSubtitle = new Label();
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.gbxCoils = new GroupBox();
            this.gridCoils = new DataGridView();
            this.colCoil = new DataGridViewTextBoxColumn();
            this.colState = new DataGridViewComboBoxColumn();
            this.btnSelectAll = new Button();
            this.btnRestoreAll = new Button();
            this.rtbLog = new RichTextBox();
            ((System.ComponentModel.ISupportInitialize)this.gridCoils).BeginInit();
            this.pnlParent.SuspendLayout();
            this.gbxStatus.SuspendLayout();
            this.gbxCoils.SuspendLayout();
            this.SuspendLayout();

            // subtitle
            this.lblSubtitle.Location = new Point(8, 8);
            this.lblSubtitle.Size = new Size(624, 40);

            // gbxStatus
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(608, 44);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.gbxStatus.Location = new Point(8, 52);
            this.gbxStatus.Size = new Size(624, 72);
            this.gbxStatus.Controls.Add(this.rtbStatus);

            // gbxCoils: a row a coil (its number, ToolOverride or Normal), Select All, Restore All
            this.colCoil.ReadOnly = true;
            this.colCoil.Width = 80;
            this.colState.Items.AddRange(new object[] { IgnitionCoilState.ToolOverride.ToString(), IgnitionCoilState.Normal.ToString() });
            this.colState.Width = 160;
            this.gridCoils.Columns.AddRange(new DataGridViewColumn[] { this.colCoil, this.colState });
            this.gridCoils.AllowUserToAddRows = false;
            this.gridCoils.AllowUserToDeleteRows = false;
            this.gridCoils.ColumnHeadersVisible = false;
            this.gridCoils.RowHeadersVisible = false;
            this.gridCoils.Location = new Point(8, 20);
            this.gridCoils.Size = new Size(480, 120);
            this.btnSelectAll.Location = new Point(500, 20);
            this.btnSelectAll.Size = new Size(116, 24);
            this.btnSelectAll.Click += (sender, e) => this.SetAllCoils(IgnitionCoilState.ToolOverride);
            this.btnRestoreAll.Location = new Point(500, 52);
            this.btnRestoreAll.Size = new Size(116, 24);
            this.btnRestoreAll.Click += (sender, e) => this.SetAllCoils(IgnitionCoilState.Normal);
            this.gbxCoils.Location = new Point(8, 132);
            this.gbxCoils.Size = new Size(624, 148);
            this.gbxCoils.Controls.Add(this.gridCoils);
            this.gbxCoils.Controls.Add(this.btnSelectAll);
            this.gbxCoils.Controls.Add(this.btnRestoreAll);

            // rtbLog: the test's log
            this.rtbLog.Location = new Point(8, 288);
            this.rtbLog.Size = new Size(624, 120);
            this.rtbLog.ReadOnly = true;
            this.rtbLog.BackColor = SystemColors.Window;

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.gbxStatus);
            this.pnlParent.Controls.Add(this.gbxCoils);
            this.pnlParent.Controls.Add(this.rtbLog);

            // TestView
            this.ClientSize = new Size(640, 416);
            this.Controls.Add(this.pnlParent);
            this.Load += new System.EventHandler(this.TestView_Load);
            ((System.ComponentModel.ISupportInitialize)this.gridCoils).EndInit();
            this.gbxCoils.ResumeLayout(false);
            this.gbxStatus.ResumeLayout(false);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
