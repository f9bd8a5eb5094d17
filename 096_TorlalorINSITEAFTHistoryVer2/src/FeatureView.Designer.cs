using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.AFTHistoryVer2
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
        private GroupBox gbxSystemCleaningLog;
        private C1FlexGrid gridSystemCleaning;
        private Label lblSelectLog;
        private ComboBox cmbSelectLog;
        private C1FlexGrid gridMaxCondition;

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
            this.gbxSystemCleaningLog = new GroupBox();
            this.gridSystemCleaning = new C1FlexGrid();
            this.lblSelectLog = new Label();
            this.cmbSelectLog = new ComboBox();
            this.gridMaxCondition = new C1FlexGrid();
            this.pnlParent.SuspendLayout();
            this.SuspendLayout();

            // title, subtitle and the buttons
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(400, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 36);
            this.lblSubtitle.Size = new Size(400, 24);
            Button[] buttons = { this.btnHelp, this.btnPrint, this.btnSave, this.btnRefresh };
            string[] names = { "btnHelp", "btnPrint", "btnSave", "btnRefresh" };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Name = names[i];
                buttons[i].Location = new Point(416 + (i % 2) * 108, 8 + (i / 2) * 32);
                buttons[i].Size = new Size(100, 28);
            }
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);

            // the system cleaning log: a row a log; the selected log's maximum conditions below
            C1FlexGrid[] grids = { this.gridSystemCleaning, this.gridMaxCondition };
            string[] gridNames = { "gridSystemCleaning", "gridMaxCondition" };
            for (int i = 0; i < grids.Length; i++)
            {
                grids[i].Name = gridNames[i];
                grids[i].Rows.Count = 1;
                grids[i].Rows.Fixed = 1;
                grids[i].Cols.Count = 5;
                grids[i].Cols.Fixed = 0;
                grids[i].AllowEditing = false;
                grids[i].ExtendLastCol = true;
            }
            this.gridSystemCleaning.Location = new Point(8, 20);
            this.gridSystemCleaning.Size = new Size(608, 120);
            this.lblSelectLog.Location = new Point(8, 152);
            this.lblSelectLog.Size = new Size(100, 21);
            this.cmbSelectLog.Name = "cmbSelectLog";
            this.cmbSelectLog.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSelectLog.Location = new Point(112, 148);
            this.cmbSelectLog.Size = new Size(160, 21);
            this.cmbSelectLog.SelectedIndexChanged += new System.EventHandler(this.cmbSelectLog_SelectedIndexChanged);
            this.gridMaxCondition.Location = new Point(8, 180);
            this.gridMaxCondition.Size = new Size(608, 60);
            this.gbxSystemCleaningLog.Location = new Point(8, 76);
            this.gbxSystemCleaningLog.Size = new Size(624, 252);
            this.gbxSystemCleaningLog.Controls.Add(this.gridSystemCleaning);
            this.gbxSystemCleaningLog.Controls.Add(this.lblSelectLog);
            this.gbxSystemCleaningLog.Controls.Add(this.cmbSelectLog);
            this.gbxSystemCleaningLog.Controls.Add(this.gridMaxCondition);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.AddRange(buttons);
            this.pnlParent.Controls.Add(this.gbxSystemCleaningLog);

            // FeatureView
            this.ClientSize = new Size(640, 340);
            this.Controls.Add(this.pnlParent);
            this.Load += new System.EventHandler(this.FeatureView_Load);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
