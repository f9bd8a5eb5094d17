using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.SystemMonitors
{
    public partial class SystemMonitorsView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private Button btnHelp;
        private Button btnPrint;
        private C1FlexGrid gridMonitor;

        /// <summary>
        /// Creates and lays out the page's controls; their texts are set when the page loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlParent = new CustomPanel();
            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.btnHelp = new Button();
            this.btnPrint = new Button();
            this.gridMonitor = new C1FlexGrid();
            this.pnlParent.SuspendLayout();
            this.SuspendLayout();

            // title and subtitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(404, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 36);
            this.lblSubtitle.Size = new Size(404, 32);

            // Help and Print
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Location = new Point(420, 8);
            this.btnHelp.Size = new Size(100, 28);
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Location = new Point(528, 8);
            this.btnPrint.Size = new Size(100, 28);
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);

            // the monitor grid: parameter, value, unit under a header row
            this.gridMonitor.Name = "gridMonitor";
            this.gridMonitor.Rows.Count = 1;
            this.gridMonitor.Rows.Fixed = 1;
            this.gridMonitor.Cols.Count = 3;
            this.gridMonitor.Cols.Fixed = 0;
            this.gridMonitor.AllowEditing = false;
            this.gridMonitor.ExtendLastCol = true;
            this.gridMonitor.Location = new Point(8, 76);
            this.gridMonitor.Size = new Size(624, 300);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.btnHelp);
            this.pnlParent.Controls.Add(this.btnPrint);
            this.pnlParent.Controls.Add(this.gridMonitor);

            // SystemMonitorsView
            this.ClientSize = new Size(640, 390);
            this.Controls.Add(this.pnlParent);
            this.Load += new System.EventHandler(this.SystemMonitorsView_Load);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
