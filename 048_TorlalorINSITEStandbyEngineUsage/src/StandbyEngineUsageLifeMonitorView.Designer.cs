using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace Torlalor.INSITE.StandbyEngineUsageLifeMonitor
{
    public partial class StandbyEngineUsageLifeMonitorView
    {
        private Label lblTitle;
        private Label lblStatus;
        private C1FlexGrid grid;

        /// <summary>
        /// Creates and lays out the page's controls: the title, the grid of 16 rows (a header row)
        /// and 3 columns, the status message; their texts are set when the page loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lblStatus = new Label();
            this.grid = new C1FlexGrid();
            this.SuspendLayout();

            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(616, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);

            this.grid.Name = "grid";
            this.grid.Rows.Count = 16;
            this.grid.Rows.Fixed = 1;
            this.grid.Cols.Count = 3;
            this.grid.Cols.Fixed = 0;
            this.grid.AllowEditing = false;
            this.grid.ExtendLastCol = true;
            this.grid.Location = new Point(8, 40);
            this.grid.Size = new Size(616, 320);

            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Location = new Point(8, 368);
            this.lblStatus.Size = new Size(616, 24);

            this.ClientSize = new Size(640, 400);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.lblStatus);
            this.Load += new System.EventHandler(this.StandbyEngineUsageLifeMonitorView_Load);
            this.ResumeLayout(false);
        }
    }
}
