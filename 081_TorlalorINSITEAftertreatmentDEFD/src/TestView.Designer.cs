using System.Drawing;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.AftertreatmentDEFDoserAccuracyTest
{
    public partial class TestView
    {
        private System.ComponentModel.IContainer components = null;

        private CustomPanel pnlParent;
        private Label lblSubtitle;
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
        /// Creates and lays out the page's controls; their texts come from the presenter.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlParent = new CustomPanel();
            this.lblSubtitle = new Label();
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.gbxMonitors = new GroupBox();
            this.gridMonitors = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).BeginInit();
            this.pnlParent.SuspendLayout();
            this.SuspendLayout();

            // lblSubtitle
            this.lblSubtitle.Location = new Point(8, 8);
            this.lblSubtitle.Size = new Size(624, 36);
            this.lblSubtitle.Font = new Font(this.Font, FontStyle.Bold);

            // gbxStatus: the test's status
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(608, 56);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.gbxStatus.Location = new Point(8, 50);
            this.gbxStatus.Size = new Size(624, 84);
            this.gbxStatus.Controls.Add(this.rtbStatus);

            // gbxMonitors: the monitor grid (name, value, unit), a header row and a row a monitor
            this.gridMonitors.Location = new Point(8, 20);
            this.gridMonitors.Size = new Size(608, 132);
            this.gridMonitors.Rows.Count = 1;
            this.gridMonitors.Cols.Count = TestConstants.UnitsColumnIndex + 1;
            this.gridMonitors.Cols[TestConstants.NameColumnIndex].Width = 320;
            this.gridMonitors.Cols[TestConstants.ValueColumnIndex].Width = 160;
            this.gridMonitors.Cols[TestConstants.UnitsColumnIndex].Width = 100;
            this.gridMonitors.AllowEditing = false;
            this.gbxMonitors.Location = new Point(8, 140);
            this.gbxMonitors.Size = new Size(624, 160);
            this.gbxMonitors.Controls.Add(this.gridMonitors);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.OnLoadUIPage += new System.EventHandler(this.pnlParent_OnLoadUIPage);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.gbxStatus);
            this.pnlParent.Controls.Add(this.gbxMonitors);

            // TestView
            this.ClientSize = new Size(640, 308);
            this.Controls.Add(this.pnlParent);
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).EndInit();
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
