using System.Drawing;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.AftertreatmentSCRPerformanceTest
{
    public partial class AftertreatmentSCRPerformanceTestView
    {
        private System.ComponentModel.IContainer components = null;

        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private GroupBox gbxInstructions;
        private RichTextBox rtbInstructions;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
        private GroupBox gbxMonitors;
        private C1.Win.C1FlexGrid.C1FlexGrid gridMonitors;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the page's controls; their texts come from the controller.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlParent = new CustomPanel();
            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.gbxInstructions = new GroupBox();
            this.rtbInstructions = new RichTextBox();
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.gbxMonitors = new GroupBox();
            this.gridMonitors = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).BeginInit();
            this.pnlParent.SuspendLayout();
            this.SuspendLayout();

            // lblTitle, lblSubtitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(624, 22);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 11F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 32);
            this.lblSubtitle.Size = new Size(624, 20);

            // gbxInstructions: the instructions and the caution
            this.rtbInstructions.Location = new Point(8, 20);
            this.rtbInstructions.Size = new Size(608, 92);
            this.rtbInstructions.ReadOnly = true;
            this.rtbInstructions.BackColor = SystemColors.Window;
            this.gbxInstructions.Location = new Point(8, 56);
            this.gbxInstructions.Size = new Size(624, 120);
            this.gbxInstructions.Controls.Add(this.rtbInstructions);

            // gbxStatus: the test's status and results
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(608, 76);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.gbxStatus.Location = new Point(8, 182);
            this.gbxStatus.Size = new Size(624, 104);
            this.gbxStatus.Controls.Add(this.rtbStatus);

            // gbxMonitors: the monitor grid (name, value, unit), a header row and a row a monitor
            this.gridMonitors.Location = new Point(8, 20);
            this.gridMonitors.Size = new Size(608, 252);
            this.gridMonitors.Rows.Count = SCRPerformanceTestConstants.OEMAmbientAirTemperatureRow + 1;
            this.gridMonitors.Cols.Count = SCRPerformanceTestConstants.UnitsColumnIndex + 1;
            this.gridMonitors.Cols[SCRPerformanceTestConstants.NameColumnIndex].Width = 320;
            this.gridMonitors.Cols[SCRPerformanceTestConstants.ValueColumnIndex].Width = 160;
            this.gridMonitors.Cols[SCRPerformanceTestConstants.UnitsColumnIndex].Width = 100;
            this.gridMonitors.AllowEditing = false;
            this.gbxMonitors.Location = new Point(8, 292);
            this.gbxMonitors.Size = new Size(624, 280);
            this.gbxMonitors.Controls.Add(this.gridMonitors);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.OnLoadUIPage += new System.EventHandler(this.pnlParent_OnLoadUIPage);
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.gbxInstructions);
            this.pnlParent.Controls.Add(this.gbxStatus);
            this.pnlParent.Controls.Add(this.gbxMonitors);

            // AftertreatmentSCRPerformanceTestView
            this.ClientSize = new Size(640, 580);
            this.Controls.Add(this.pnlParent);
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).EndInit();
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
