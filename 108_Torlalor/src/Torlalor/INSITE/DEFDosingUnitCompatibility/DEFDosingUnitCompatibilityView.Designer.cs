using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.DEFDosingUnitCompatibility
{
    public partial class DEFDosingUnitCompatibilityView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private Button btnHelp;
        private Button btnGetData;
        private ProgressBar progressBar;
        private GroupBox gbxDosingUnit;
        private C1FlexGrid gridDosingUnit;
        private GroupBox gbxCalibration;
        private C1FlexGrid gridCalibration;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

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
            this.btnGetData = new Button();
            this.progressBar = new ProgressBar();
            this.gbxDosingUnit = new GroupBox();
            this.gridDosingUnit = new C1FlexGrid();
            this.gbxCalibration = new GroupBox();
            this.gridCalibration = new C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)this.gridDosingUnit).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.gridCalibration).BeginInit();
            this.pnlParent.SuspendLayout();
            this.gbxDosingUnit.SuspendLayout();
            this.gbxCalibration.SuspendLayout();
            this.SuspendLayout();

            // title, subtitle, help, Get Data and the progress bar shown while data is read
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(516, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 36);
            this.lblSubtitle.Size = new Size(516, 40);
            this.btnHelp.Location = new Point(532, 8);
            this.btnHelp.Size = new Size(100, 28);
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            this.btnGetData.Location = new Point(532, 44);
            this.btnGetData.Size = new Size(100, 28);
            this.btnGetData.Click += new System.EventHandler(this.btnGetData_Click);
            this.progressBar.Location = new Point(8, 80);
            this.progressBar.Size = new Size(624, 12);
            this.progressBar.Style = ProgressBarStyle.Marquee;
            this.progressBar.Visible = false;

            // gbxDosingUnit: parameter, value (row 0 the header)
            this.gridDosingUnit.Location = new Point(8, 20);
            this.gridDosingUnit.Size = new Size(608, 200);
            this.gridDosingUnit.Rows.Count = 0;
            this.gridDosingUnit.Rows.Fixed = 0;
            this.gridDosingUnit.Cols.Count = 2;
            this.gridDosingUnit.Cols.Fixed = 0;
            this.gridDosingUnit.Cols[0].Width = 300;
            this.gridDosingUnit.Cols[1].Width = 300;
            this.gbxDosingUnit.Location = new Point(8, 96);
            this.gbxDosingUnit.Size = new Size(624, 228);
            this.gbxDosingUnit.Controls.Add(this.gridDosingUnit);

            // gbxCalibration: application identification, certification level (row 0 the header)
            this.gridCalibration.Location = new Point(8, 20);
            this.gridCalibration.Size = new Size(608, 120);
            this.gridCalibration.Rows.Count = 0;
            this.gridCalibration.Rows.Fixed = 0;
            this.gridCalibration.Cols.Count = 2;
            this.gridCalibration.Cols.Fixed = 0;
            this.gridCalibration.Cols[0].Width = 300;
            this.gridCalibration.Cols[1].Width = 300;
            this.gbxCalibration.Location = new Point(8, 332);
            this.gbxCalibration.Size = new Size(624, 148);
            this.gbxCalibration.Controls.Add(this.gridCalibration);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.btnHelp);
            this.pnlParent.Controls.Add(this.btnGetData);
            this.pnlParent.Controls.Add(this.progressBar);
            this.pnlParent.Controls.Add(this.gbxDosingUnit);
            this.pnlParent.Controls.Add(this.gbxCalibration);

            // DEFDosingUnitCompatibilityView
            this.ClientSize = new Size(640, 488);
            this.Controls.Add(this.pnlParent);
            this.Load += new System.EventHandler(this.DEFDosingUnitCompatibilityView_Load);
            ((System.ComponentModel.ISupportInitialize)this.gridDosingUnit).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.gridCalibration).EndInit();
            this.gbxDosingUnit.ResumeLayout(false);
            this.gbxCalibration.ResumeLayout(false);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
