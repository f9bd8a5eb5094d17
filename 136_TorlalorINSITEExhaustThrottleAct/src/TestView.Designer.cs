using System.Drawing;
using System.Windows.Forms;

namespace Torlalor.INSITE.ExhaustThrottleActuatorTest
{
    public partial class TestView
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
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
            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.gbxMonitors = new GroupBox();
            this.gridMonitors = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).BeginInit();
            this.gbxStatus.SuspendLayout();
            this.gbxMonitors.SuspendLayout();
            this.SuspendLayout();

            // lblTitle, lblSubtitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(624, 20);
            this.lblTitle.Font = new Font(this.Font, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 30);
            this.lblSubtitle.Size = new Size(624, 34);

            // gbxStatus: the status area
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(608, 48);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.gbxStatus.Location = new Point(8, 68);
            this.gbxStatus.Size = new Size(624, 76);
            this.gbxStatus.Controls.Add(this.rtbStatus);

            // gbxMonitors: the monitor grid (name, value, unit)
            this.gridMonitors.Location = new Point(8, 20);
            this.gridMonitors.Size = new Size(608, 90);
            this.gridMonitors.Rows.Count = 1;
            this.gridMonitors.Cols.Count = 3;
            this.gridMonitors.Cols[TestConstants.NameColumnIndex].Width = 330;
            this.gridMonitors.Cols[TestConstants.ValueColumnIndex].Width = 170;
            this.gridMonitors.Cols[TestConstants.UnitsColumnIndex].Width = 100;
            this.gridMonitors.AllowEditing = false;
            this.gbxMonitors.Location = new Point(8, 150);
            this.gbxMonitors.Size = new Size(624, 118);
            this.gbxMonitors.Controls.Add(this.gridMonitors);

            // TestView
            this.ClientSize = new Size(640, 276);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblSubtitle);
            this.Controls.Add(this.gbxStatus);
            this.Controls.Add(this.gbxMonitors);
            this.gbxStatus.ResumeLayout(false);
            this.gbxMonitors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).EndInit();
            this.ResumeLayout(false);
        }
    }
}
