using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.BoostPowerHistory
{
	public partial class FeatureView
	{
		private System.ComponentModel.IContainer components = null;
		private CustomPanel pnlParent;
		private Label lblTitle;
		private Label lblSubtitle;
		private Button btnHelp;
		private Button btnPrint;
		private Button btnSave;
		private Button btnRefresh;
		private GroupBox gbxMonitor;
		private GroupBox gbxLog;
		private C1FlexGrid gridMonitor;
		private C1FlexGrid gridLog;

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
			this.btnSave = new Button();
			this.btnRefresh = new Button();
			this.gbxMonitor = new GroupBox();
			this.gbxLog = new GroupBox();
			this.gridMonitor = new C1FlexGrid();
			this.gridLog = new C1FlexGrid();
			this.pnlParent.SuspendLayout();
			this.SuspendLayout();

			// title and subtitle
			this.lblTitle.Location = new Point(8, 8);
			this.lblTitle.Size = new Size(404, 24);
			this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
			this.lblSubtitle.Location = new Point(8, 36);
			this.lblSubtitle.Size = new Size(404, 24);

			// Help, Print, Save and Refresh
			Button[] buttons = { this.btnHelp, this.btnPrint, this.btnSave, this.btnRefresh };
			string[] names = { "btnHelp", "btnPrint", "btnSave", "btnRefresh" };
			for (int index = 0; index < buttons.Length; index++)
			{
				buttons[index].Name = names[index];
				buttons[index].Location = new Point(420 + (index % 2) * 108, 8 + (index / 2) * 32);
				buttons[index].Size = new Size(100, 28);
			}
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);

			// the monitor grid (parameter, value, unit) and the log grid (occurrence, engine
			// hours, EPD duration, switch state), each in a group box under a header row
			GroupBox[] boxes = { this.gbxMonitor, this.gbxLog };
			C1FlexGrid[] grids = { this.gridMonitor, this.gridLog };
			for (int index = 0; index < grids.Length; index++)
			{
				grids[index].Name = new[] { "gridMonitor", "gridLog" }[index];
				grids[index].Rows.Count = 1;
				grids[index].Rows.Fixed = 1;
				grids[index].Cols.Count = 3 + index;
				grids[index].Cols.Fixed = 0;
				grids[index].AllowEditing = false;
				grids[index].ExtendLastCol = true;
				grids[index].Location = new Point(8, 20);
				grids[index].Size = new Size(608, 100 + index * 60);
				boxes[index].Location = new Point(8, 76 + index * 140);
				boxes[index].Size = new Size(624, 128 + index * 60);
				boxes[index].Controls.Add(grids[index]);
			}

			// pnlParent
			this.pnlParent.Dock = DockStyle.Fill;
			this.pnlParent.Controls.Add(this.lblTitle);
			this.pnlParent.Controls.Add(this.lblSubtitle);
			this.pnlParent.Controls.AddRange(buttons);
			this.pnlParent.Controls.Add(this.gbxMonitor);
			this.pnlParent.Controls.Add(this.gbxLog);

			// FeatureView
			this.ClientSize = new Size(640, 420);
			this.Controls.Add(this.pnlParent);
			this.Load += new System.EventHandler(this.FeatureView_Load);
			this.pnlParent.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
