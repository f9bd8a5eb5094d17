using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.HighSulphurFuelHistory
{
    public partial class FeaturesView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private Button btnHelp;
        private GroupBox gbxEngineLifetime;
        private GroupBox gbxEventInfo;
        private C1FlexGrid gridEngineLifetime;
        private C1FlexGrid gridEventInfo;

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
            this.gbxEngineLifetime = new GroupBox();
            this.gbxEventInfo = new GroupBox();
            this.gridEngineLifetime = new C1FlexGrid();
            this.gridEventInfo = new C1FlexGrid();
            this.pnlParent.SuspendLayout();
            this.SuspendLayout();

            // title, subtitle and Help
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(516, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblSubtitle.Name = "lblSubtitle";
            this.lblSubtitle.Location = new Point(8, 36);
            this.lblSubtitle.Size = new Size(516, 24);
            this.btnHelp.Location = new Point(532, 8);
            this.btnHelp.Size = new Size(100, 28);
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);

            // the totals grid and the events grid, one a group box: a header row and three columns
            GroupBox[] boxes = { this.gbxEngineLifetime, this.gbxEventInfo };
            C1FlexGrid[] grids = { this.gridEngineLifetime, this.gridEventInfo };
            for (int grid = 0; grid < grids.Length; grid++)
            {
                grids[grid].Name = new[] { "gridEngineLifetime", "gridEventInfo" }[grid];
                grids[grid].Rows.Count = 1;
                grids[grid].Rows.Fixed = 1;
                grids[grid].Cols.Count = 3;
                grids[grid].Cols.Fixed = 0;
                grids[grid].AllowEditing = false;
                grids[grid].ExtendLastCol = true;
                grids[grid].Location = new Point(8, 20);
                grids[grid].Size = new Size(608, 128);
                boxes[grid].Location = new Point(8, 68 + grid * 164);
                boxes[grid].Size = new Size(624, 156);
                boxes[grid].Controls.Add(grids[grid]);
            }

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.btnHelp);
            this.pnlParent.Controls.Add(this.gbxEngineLifetime);
            this.pnlParent.Controls.Add(this.gbxEventInfo);

            // FeaturesView
            this.ClientSize = new Size(640, 400);
            this.Controls.Add(this.pnlParent);
            this.Load += new System.EventHandler(this.FeaturesView_Load);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
