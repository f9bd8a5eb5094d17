using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace Torlalor.JALNOTEC.KnockCountReset
{
    public partial class KnockCountResetView
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private Label lblSubtitle;
        private GroupBox gbxKnockCounts;
        private C1FlexGrid gridKnockCounts;
        private Button btnKnockCountReset;
        private GroupBox gbxKnockDerate;
        private C1FlexGrid gridKnockDerate;
        private Button btnKnockDerateReset;
        private Button btnLeftBankHKDCountReset;
        private Button btnRightBankHKDCountReset;
        private Button btnInstructions;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
        private ContextMenuStrip cmsPrint;
        private ToolStripMenuItem mnuPrint;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the page's controls: the knock counts (a row a cylinder, a column a
        /// bank), the knock derate and heavy knock derate counts (a row each, a column a bank), the
        /// reset buttons under them, Instructions and the status; the page's context menu prints.
        /// Their texts are set when the page is initialized, the rows when the ECM is read.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.gbxKnockCounts = new GroupBox();
            this.gridKnockCounts = new C1FlexGrid();
            this.btnKnockCountReset = new Button();
            this.gbxKnockDerate = new GroupBox();
            this.gridKnockDerate = new C1FlexGrid();
            this.btnKnockDerateReset = new Button();
            this.btnLeftBankHKDCountReset = new Button();
            this.btnRightBankHKDCountReset = new Button();
            this.btnInstructions = new Button();
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.cmsPrint = new ContextMenuStrip(this.components);
            this.mnuPrint = new ToolStripMenuItem();
            this.gbxKnockCounts.SuspendLayout();
            this.gbxKnockDerate.SuspendLayout();
            this.gbxStatus.SuspendLayout();
            this.cmsPrint.SuspendLayout();
            this.SuspendLayout();

            // lblTitle, lblSubtitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(624, 20);
            this.lblTitle.Font = new Font(this.Font, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 32);
            this.lblSubtitle.Size = new Size(624, 32);

            // gbxKnockCounts: the grid's rows come with the ECM's cylinder counts
            this.gridKnockCounts.Name = "gridKnockCounts";
            this.gridKnockCounts.Location = new Point(8, 20);
            this.gridKnockCounts.Size = new Size(296, 160);
            this.gridKnockCounts.AllowEditing = false;
            this.gridKnockCounts.Rows.Count = 1;
            this.gridKnockCounts.Cols.Count = 3;
            this.gridKnockCounts.Cols.Fixed = 0;
            this.gridKnockCounts.Cols[0].Width = 72;
            this.gridKnockCounts.Cols[1].Width = 100;
            this.gridKnockCounts.Cols[2].Width = 100;
            this.btnKnockCountReset.Location = new Point(8, 188);
            this.btnKnockCountReset.Size = new Size(160, 28);
            this.btnKnockCountReset.Enabled = false;
            this.btnKnockCountReset.Click += new System.EventHandler(this.btnKnockCountReset_Click);
            this.gbxKnockCounts.Location = new Point(8, 68);
            this.gbxKnockCounts.Size = new Size(312, 224);
            this.gbxKnockCounts.Controls.Add(this.gridKnockCounts);
            this.gbxKnockCounts.Controls.Add(this.btnKnockCountReset);

            // gbxKnockDerate: the knock derate row and the present and previous heavy knock derate count rows
            this.gridKnockDerate.Name = "gridKnockDerate";
            this.gridKnockDerate.Location = new Point(8, 20);
            this.gridKnockDerate.Size = new Size(296, 76);
            this.gridKnockDerate.AllowEditing = false;
            this.gridKnockDerate.Rows.Count = 4;
            this.gridKnockDerate.Cols.Count = 3;
            this.gridKnockDerate.Cols.Fixed = 1;
            this.gridKnockDerate.Cols[0].Width = 124;
            this.gridKnockDerate.Cols[1].Width = 84;
            this.gridKnockDerate.Cols[2].Width = 84;
            this.btnKnockDerateReset.Location = new Point(8, 104);
            this.btnKnockDerateReset.Size = new Size(160, 28);
            this.btnKnockDerateReset.Enabled = false;
            this.btnKnockDerateReset.Click += new System.EventHandler(this.btnKnockDerateReset_Click);
            this.btnLeftBankHKDCountReset.Location = new Point(8, 140);
            this.btnLeftBankHKDCountReset.Size = new Size(144, 28);
            this.btnLeftBankHKDCountReset.Enabled = false;
            this.btnLeftBankHKDCountReset.Click += new System.EventHandler(this.btnLeftBankHKDCountReset_Click);
            this.btnRightBankHKDCountReset.Location = new Point(160, 140);
            this.btnRightBankHKDCountReset.Size = new Size(144, 28);
            this.btnRightBankHKDCountReset.Enabled = false;
            this.btnRightBankHKDCountReset.Click += new System.EventHandler(this.btnRightBankHKDCountReset_Click);
            this.gbxKnockDerate.Location = new Point(328, 68);
            this.gbxKnockDerate.Size = new Size(312, 176);
            this.gbxKnockDerate.Controls.Add(this.gridKnockDerate);
            this.gbxKnockDerate.Controls.Add(this.btnKnockDerateReset);
            this.gbxKnockDerate.Controls.Add(this.btnLeftBankHKDCountReset);
            this.gbxKnockDerate.Controls.Add(this.btnRightBankHKDCountReset);

            // btnInstructions
            this.btnInstructions.Location = new Point(480, 256);
            this.btnInstructions.Size = new Size(160, 28);
            this.btnInstructions.Click += new System.EventHandler(this.btnInstructions_Click);

            // gbxStatus
            this.rtbStatus.Name = "rtbStatus";
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(616, 40);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.gbxStatus.Location = new Point(8, 300);
            this.gbxStatus.Size = new Size(632, 68);
            this.gbxStatus.Controls.Add(this.rtbStatus);

            // cmsPrint
            this.mnuPrint.Click += new System.EventHandler(this.mnuPrint_Click);
            this.cmsPrint.Items.Add(this.mnuPrint);

            // KnockCountResetView
            this.ClientSize = new Size(648, 376);
            this.ContextMenuStrip = this.cmsPrint;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblSubtitle);
            this.Controls.Add(this.gbxKnockCounts);
            this.Controls.Add(this.gbxKnockDerate);
            this.Controls.Add(this.btnInstructions);
            this.Controls.Add(this.gbxStatus);
            this.Load += new System.EventHandler(this.KnockCountResetView_Load);
            this.gbxKnockCounts.ResumeLayout(false);
            this.gbxKnockDerate.ResumeLayout(false);
            this.gbxStatus.ResumeLayout(false);
            this.cmsPrint.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
