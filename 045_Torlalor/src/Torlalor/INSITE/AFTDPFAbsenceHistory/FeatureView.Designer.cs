using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.AFTDPFAbsenceHistory
{
    public partial class FeatureView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private Button btnHelp;
        private GroupBox gbxTotalOverLife;
        private GroupBox gbxAbsence;
        private GroupBox gbxEvents;
        private C1FlexGrid gridTotalOverLife;
        private C1FlexGrid gridAbsence;
        private C1FlexGrid gridEvents;

        /// <summary>
        /// Creates and lays out the page's controls: title, subtitle, Help and the three grids,
        /// each in a group box under a header row.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlParent = new CustomPanel();
            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.btnHelp = new Button();
            this.gbxTotalOverLife = new GroupBox();
            this.gbxAbsence = new GroupBox();
            this.gbxEvents = new GroupBox();
            this.gridTotalOverLife = new C1FlexGrid();
            this.gridAbsence = new C1FlexGrid();
            this.gridEvents = new C1FlexGrid();
            this.pnlParent.SuspendLayout();
            this.SuspendLayout();

            // title, subtitle and Help
            this.lblTitle.Text = "Aftertreatment DPF Absence History";
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(500, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblSubtitle.Text = "DPF absence, cooldown and cleaning history read from the ECM";
            this.lblSubtitle.Location = new Point(8, 36);
            this.lblSubtitle.Size = new Size(500, 24);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Text = "Help";
            this.btnHelp.Location = new Point(532, 8);
            this.btnHelp.Size = new Size(100, 28);
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);

            // the grids: total over life of engine (parameter, value, unit), DPF absence (event,
            // time stamp) and recent DPF absence events (occurrence, engine hours, duration)
            GroupBox[] boxes = { this.gbxTotalOverLife, this.gbxAbsence, this.gbxEvents };
            C1FlexGrid[] grids = { this.gridTotalOverLife, this.gridAbsence, this.gridEvents };
            string[] names = { "gridTotalOverLife", "gridAbsence", "gridEvents" };
            string[] headings = { "Total Over Life of Engine", "DPF Absence", "Recent DPF Absence Events" };
            int[] columns = { 3, 2, 3 };
            for (int index = 0; index < grids.Length; index++)
            {
                grids[index].Name = names[index];
                grids[index].Rows.Count = 1;
                grids[index].Rows.Fixed = 1;
                grids[index].Cols.Count = columns[index];
                grids[index].Cols.Fixed = 0;
                grids[index].AllowEditing = false;
                grids[index].ExtendLastCol = true;
                grids[index].Location = new Point(8, 20);
                grids[index].Size = new Size(608, 112);
                boxes[index].Text = headings[index];
                boxes[index].Location = new Point(8, 68 + index * 144);
                boxes[index].Size = new Size(624, 140);
                boxes[index].Controls.Add(grids[index]);
            }

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.btnHelp);
            this.pnlParent.Controls.AddRange(boxes);

            // FeatureView
            this.Text = "Aftertreatment DPF Absence History";
            this.ClientSize = new Size(640, 508);
            this.Controls.Add(this.pnlParent);
            this.Load += new System.EventHandler(this.FeatureView_Load);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
