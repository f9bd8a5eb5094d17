using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.NOxControlDiagnosticHistory
{
    public partial class FeaturesView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private Button btnHelp;
        private GroupBox gbxSelectiveCatalyst;
        private GroupBox gbxQualitySensor;
        private GroupBox gbxTankManager;
        private C1FlexGrid gridSelectiveCatalyst;
        private C1FlexGrid gridQualitySensor;
        private C1FlexGrid gridTankManager;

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
            this.gbxSelectiveCatalyst = new GroupBox();
            this.gbxQualitySensor = new GroupBox();
            this.gbxTankManager = new GroupBox();
            this.gridSelectiveCatalyst = new C1FlexGrid();
            this.gridQualitySensor = new C1FlexGrid();
            this.gridTankManager = new C1FlexGrid();
            this.pnlParent.SuspendLayout();
            this.SuspendLayout();

            // title, subtitle and Help
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(516, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 36);
            this.lblSubtitle.Size = new Size(516, 24);
            this.btnHelp.Location = new Point(532, 8);
            this.btnHelp.Size = new Size(100, 28);
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);

            // the event log grids, one a group box: a header row and a row an event
            GroupBox[] boxes = { this.gbxSelectiveCatalyst, this.gbxQualitySensor, this.gbxTankManager };
            C1FlexGrid[] grids = { this.gridSelectiveCatalyst, this.gridQualitySensor, this.gridTankManager };
            for (int log = 0; log < grids.Length; log++)
            {
                grids[log].Name = new[] { "gridSelectiveCatalyst", "gridQualitySensor", "gridTankManager" }[log];
                grids[log].Rows.Count = 1;
                grids[log].Rows.Fixed = 1;
                grids[log].Cols.Count = 4;
                grids[log].Cols.Fixed = 0;
                grids[log].AllowEditing = false;
                grids[log].ExtendLastCol = true;
                grids[log].Location = new Point(8, 20);
                grids[log].Size = new Size(608, 88);
                boxes[log].Location = new Point(8, 68 + log * 124);
                boxes[log].Size = new Size(624, 116);
                boxes[log].Controls.Add(grids[log]);
            }

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.btnHelp);
            this.pnlParent.Controls.Add(this.gbxSelectiveCatalyst);
            this.pnlParent.Controls.Add(this.gbxQualitySensor);
            this.pnlParent.Controls.Add(this.gbxTankManager);

            // FeaturesView
            this.ClientSize = new Size(640, 440);
            this.Controls.Add(this.pnlParent);
            this.Load += new System.EventHandler(this.FeaturesView_Load);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
