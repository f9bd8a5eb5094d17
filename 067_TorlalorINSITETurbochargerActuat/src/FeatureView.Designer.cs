using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.TurbochargerActuatorCompatibility
{
    public partial class FeatureView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private Button btnHelp;
        private GroupBox gbxMonitors;
        private C1FlexGrid gridMonitors;
        private GroupBox gbxCalibrationList;
        private C1FlexGrid gridCalibrationList;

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
            this.gbxMonitors = new GroupBox();
            this.gridMonitors = new C1FlexGrid();
            this.gbxCalibrationList = new GroupBox();
            this.gridCalibrationList = new C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.gridCalibrationList).BeginInit();
            this.pnlParent.SuspendLayout();
            this.gbxMonitors.SuspendLayout();
            this.gbxCalibrationList.SuspendLayout();
            this.SuspendLayout();

            // title, subtitle and help
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(516, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 36);
            this.lblSubtitle.Size = new Size(624, 40);
            this.btnHelp.Location = new Point(532, 8);
            this.btnHelp.Size = new Size(100, 28);
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);

            // gbxMonitors: parameter, value
            this.gridMonitors.Location = new Point(8, 20);
            this.gridMonitors.Size = new Size(608, 104);
            this.gridMonitors.Rows.Count = 0;
            this.gridMonitors.Rows.Fixed = 0;
            this.gridMonitors.Cols.Count = 2;
            this.gridMonitors.Cols.Fixed = 0;
            this.gridMonitors.Cols[0].Width = 400;
            this.gbxMonitors.Location = new Point(8, 84);
            this.gbxMonitors.Size = new Size(624, 132);
            this.gbxMonitors.Controls.Add(this.gridMonitors);

            // gbxCalibrationList: parameter, value
            this.gridCalibrationList.Location = new Point(8, 20);
            this.gridCalibrationList.Size = new Size(608, 104);
            this.gridCalibrationList.Rows.Count = 0;
            this.gridCalibrationList.Rows.Fixed = 0;
            this.gridCalibrationList.Cols.Count = 2;
            this.gridCalibrationList.Cols.Fixed = 0;
            this.gridCalibrationList.Cols[0].Width = 400;
            this.gbxCalibrationList.Location = new Point(8, 224);
            this.gbxCalibrationList.Size = new Size(624, 132);
            this.gbxCalibrationList.Controls.Add(this.gridCalibrationList);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.btnHelp);
            this.pnlParent.Controls.Add(this.gbxMonitors);
            this.pnlParent.Controls.Add(this.gbxCalibrationList);

            // FeatureView
            this.ClientSize = new Size(640, 364);
            this.Controls.Add(this.pnlParent);
            this.Load += new System.EventHandler(this.FeatureView_Load);
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.gridCalibrationList).EndInit();
            this.gbxMonitors.ResumeLayout(false);
            this.gbxCalibrationList.ResumeLayout(false);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
