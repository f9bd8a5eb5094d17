using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace Torlalor.INSITE.EngineCompressionAndAirHandlingSystemTest
{
    public sealed partial class TestView
    {
        /// <summary>
        /// Creates and lays out the page's controls: the status box, the results grid (cylinder,
        /// result) and the monitor grid (parameter, value, unit), each under its header row.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBoxStatus = new GroupBox();
            this.richTextBoxStatus = new RichTextBox();
            this.groupBoxResults = new GroupBox();
            this.flexGridResults = new C1FlexGrid();
            this.groupBoxMonitors = new GroupBox();
            this.flexGridMonitors = new C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)this.flexGridResults).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.flexGridMonitors).BeginInit();
            this.groupBoxStatus.SuspendLayout();
            this.groupBoxResults.SuspendLayout();
            this.groupBoxMonitors.SuspendLayout();
            this.SuspendLayout();

            // groupBoxStatus
            this.richTextBoxStatus.Location = new Point(8, 20);
            this.richTextBoxStatus.Size = new Size(608, 72);
            this.richTextBoxStatus.ReadOnly = true;
            this.richTextBoxStatus.BackColor = SystemColors.Window;
            this.groupBoxStatus.Text = "Status";
            this.groupBoxStatus.Location = new Point(8, 8);
            this.groupBoxStatus.Size = new Size(624, 100);
            this.groupBoxStatus.Controls.Add(this.richTextBoxStatus);

            // groupBoxResults
            this.flexGridResults.Location = new Point(8, 20);
            this.flexGridResults.Size = new Size(296, 340);
            this.flexGridResults.Rows.Count = 1;
            this.flexGridResults.Cols.Fixed = 0;
            this.flexGridResults.Cols.Count = TestConstants.ResultColumnIndex + 1;
            this.flexGridResults.Cols[TestConstants.CylinderColumnIndex].Width = 120;
            this.flexGridResults.Cols[TestConstants.ResultColumnIndex].Width = 150;
            this.flexGridResults.AllowEditing = false;
            this.groupBoxResults.Text = "Results";
            this.groupBoxResults.Location = new Point(8, 116);
            this.groupBoxResults.Size = new Size(312, 368);
            this.groupBoxResults.Controls.Add(this.flexGridResults);

            // groupBoxMonitors
            this.flexGridMonitors.Location = new Point(8, 20);
            this.flexGridMonitors.Size = new Size(288, 340);
            this.flexGridMonitors.Rows.Count = 1;
            this.flexGridMonitors.Cols.Fixed = 0;
            this.flexGridMonitors.Cols.Count = TestConstants.UnitsColumnIndex + 1;
            this.flexGridMonitors.Cols[TestConstants.NameColumnIndex].Width = 110;
            this.flexGridMonitors.Cols[TestConstants.ValueColumnIndex].Width = 90;
            this.flexGridMonitors.Cols[TestConstants.UnitsColumnIndex].Width = 60;
            this.flexGridMonitors.AllowEditing = false;
            this.groupBoxMonitors.Text = "Monitors";
            this.groupBoxMonitors.Location = new Point(328, 116);
            this.groupBoxMonitors.Size = new Size(304, 368);
            this.groupBoxMonitors.Controls.Add(this.flexGridMonitors);

            // TestView
            this.ClientSize = new Size(640, 492);
            this.Controls.Add(this.groupBoxStatus);
            this.Controls.Add(this.groupBoxResults);
            this.Controls.Add(this.groupBoxMonitors);
            this.Load += new System.EventHandler(this.TestView_Load);
            ((System.ComponentModel.ISupportInitialize)this.flexGridResults).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.flexGridMonitors).EndInit();
            this.groupBoxMonitors.ResumeLayout(false);
            this.groupBoxResults.ResumeLayout(false);
            this.groupBoxStatus.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
