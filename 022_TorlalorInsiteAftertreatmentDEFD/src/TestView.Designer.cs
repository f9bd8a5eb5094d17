using System.Drawing;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.Insite.AftertreatmentDEFDoserAirValveOverrideTest
{
    public partial class TestView
    {
        private System.ComponentModel.IContainer components = null;

        private CustomPanel pnlParent;
        private Label lblSubtitle;
        private GroupBox gbxModes;
        private RadioButton rbClosed;
        private RadioButton rbOpened;
        private RadioButton rbPartiallyOpened;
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
            this.gbxModes = new GroupBox();
            this.rbClosed = new RadioButton();
            this.rbOpened = new RadioButton();
            this.rbPartiallyOpened = new RadioButton();
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.gbxMonitors = new GroupBox();
            this.gridMonitors = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).BeginInit();
            this.gbxModes.SuspendLayout();
            this.pnlParent.SuspendLayout();
            this.SuspendLayout();

            // lblSubtitle
            this.lblSubtitle.Location = new Point(8, 8);
            this.lblSubtitle.Size = new Size(544, 36);

            // gbxModes: the valve mode the test commands, closed (the default), opened or
            // partially opened
            this.rbClosed.Location = new Point(12, 20);
            this.rbClosed.Size = new Size(160, 24);
            this.rbClosed.Tag = TestMode.Closed;
            this.rbClosed.Checked = true;
            this.rbClosed.CheckedChanged += new System.EventHandler(this.rbMode_CheckedChanged);
            this.rbOpened.Location = new Point(188, 20);
            this.rbOpened.Size = new Size(160, 24);
            this.rbOpened.Tag = TestMode.Opened;
            this.rbOpened.CheckedChanged += new System.EventHandler(this.rbMode_CheckedChanged);
            this.rbPartiallyOpened.Location = new Point(364, 20);
            this.rbPartiallyOpened.Size = new Size(176, 24);
            this.rbPartiallyOpened.Tag = TestMode.PartiallyOpened;
            this.rbPartiallyOpened.CheckedChanged += new System.EventHandler(this.rbMode_CheckedChanged);
            this.gbxModes.Location = new Point(8, 48);
            this.gbxModes.Size = new Size(544, 54);
            this.gbxModes.Controls.Add(this.rbClosed);
            this.gbxModes.Controls.Add(this.rbOpened);
            this.gbxModes.Controls.Add(this.rbPartiallyOpened);

            // gbxStatus: the test's status
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(528, 60);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.gbxStatus.Location = new Point(8, 108);
            this.gbxStatus.Size = new Size(544, 88);
            this.gbxStatus.Controls.Add(this.rtbStatus);

            // gbxMonitors: the monitor grid (name, value, unit), a header row and a row a monitor
            this.gridMonitors.Location = new Point(8, 20);
            this.gridMonitors.Size = new Size(528, 120);
            this.gridMonitors.Rows.Count = TestConstants.HeaderRow + 1;
            this.gridMonitors.Cols.Count = TestConstants.UnitsColumnIndex + 1;
            this.gridMonitors.Cols[TestConstants.NameColumnIndex].Width = 300;
            this.gridMonitors.Cols[TestConstants.ValueColumnIndex].Width = 130;
            this.gridMonitors.Cols[TestConstants.UnitsColumnIndex].Width = 90;
            this.gridMonitors.AllowEditing = false;
            this.gbxMonitors.Location = new Point(8, 202);
            this.gbxMonitors.Size = new Size(544, 148);
            this.gbxMonitors.Controls.Add(this.gridMonitors);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.OnLoadUIPage += new System.EventHandler(this.pnlParent_OnLoadUIPage);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.gbxModes);
            this.pnlParent.Controls.Add(this.gbxStatus);
            this.pnlParent.Controls.Add(this.gbxMonitors);

            // TestView
            this.ClientSize = new Size(560, 358);
            this.Controls.Add(this.pnlParent);
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).EndInit();
            this.gbxModes.ResumeLayout(false);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
