using System.Drawing;
using System.Windows.Forms;

namespace Torlalor.INSITE.DEFDoserPumpOverrideTest
{
    public partial class TestView
    {
        private System.ComponentModel.IContainer components = null;

        private Label lblTitle;
        private Label lblSubtitle;
        private GroupBox gbxCaution;
        private RichTextBox rtbCaution;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
        private GroupBox gbxMonitors;
        private CheckedListBox clbTests;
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
        /// Creates and lays out the page's controls; their texts come from the controller.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.gbxCaution = new GroupBox();
            this.rtbCaution = new RichTextBox();
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.gbxMonitors = new GroupBox();
            this.clbTests = new CheckedListBox();
            this.gridMonitors = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).BeginInit();
            this.SuspendLayout();

            // lblTitle, lblSubtitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(874, 22);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 11F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 32);
            this.lblSubtitle.Size = new Size(874, 20);

            // gbxCaution: the instructions and the caution
            this.rtbCaution.Location = new Point(8, 20);
            this.rtbCaution.Size = new Size(858, 60);
            this.rtbCaution.ReadOnly = true;
            this.rtbCaution.BackColor = SystemColors.Window;
            this.gbxCaution.Location = new Point(8, 56);
            this.gbxCaution.Size = new Size(874, 88);
            this.gbxCaution.Controls.Add(this.rtbCaution);

            // gbxStatus: a line a TIS test
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(858, 60);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.gbxStatus.Location = new Point(8, 150);
            this.gbxStatus.Size = new Size(874, 88);
            this.gbxStatus.Controls.Add(this.rtbStatus);

            // gbxMonitors: the dosing valves to choose, and the grid (header row, a row a TIS test:
            // dosing valve, precondition, DEF pressure, timer, dosing rate, dosing volume, status)
            this.clbTests.Location = new Point(8, 20);
            this.clbTests.Size = new Size(858, 52);
            this.clbTests.CheckOnClick = true;
            this.clbTests.ItemCheck += new ItemCheckEventHandler(this.clbTests_ItemCheck);
            this.gridMonitors.Location = new Point(8, 78);
            this.gridMonitors.Size = new Size(858, 120);
            this.gridMonitors.Rows.Count = 1;
            this.gridMonitors.Cols.Count = TestConstants.column6 + 1;
            this.gridMonitors.Cols[TestConstants.column0].Width = 190;
            this.gridMonitors.Cols[TestConstants.column1].Width = 84;
            for (int column = TestConstants.column2; column <= TestConstants.column5; column++)
            {
                this.gridMonitors.Cols[column].Width = 122;
            }
            this.gridMonitors.Cols[TestConstants.column6].Width = 94;
            this.gridMonitors.AllowEditing = false;
            this.gbxMonitors.Location = new Point(8, 244);
            this.gbxMonitors.Size = new Size(874, 206);
            this.gbxMonitors.Controls.Add(this.clbTests);
            this.gbxMonitors.Controls.Add(this.gridMonitors);

            // TestView
            this.ClientSize = new Size(890, 458);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblSubtitle);
            this.Controls.Add(this.gbxCaution);
            this.Controls.Add(this.gbxStatus);
            this.Controls.Add(this.gbxMonitors);
            this.Load += new System.EventHandler(this.TestView_Load);
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).EndInit();
            this.ResumeLayout(false);
        }
    }
}
