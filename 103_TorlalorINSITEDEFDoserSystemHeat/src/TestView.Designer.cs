using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.DEFDoserSystemHeaterTest
{
    public partial class TestView
    {
        private System.ComponentModel.IContainer components = null;

        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private GroupBox gbxInstructions;
        private RichTextBox rtbInstructions;
        private FlowLayoutPanel pnlTests;
        private Button btnShow;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
        private GroupBox gbxMonitors;
        private C1FlexGrid gridMonitors;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the page's controls; the heater TIS check boxes and the grid's
        /// rows come from the controller.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlParent = new CustomPanel();
            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.gbxInstructions = new GroupBox();
            this.rtbInstructions = new RichTextBox();
            this.pnlTests = new FlowLayoutPanel();
            this.btnShow = new Button();
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.gbxMonitors = new GroupBox();
            this.gridMonitors = new C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).BeginInit();
            this.pnlParent.SuspendLayout();
            this.SuspendLayout();

            // lblTitle, lblSubtitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(784, 22);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 11F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 32);
            this.lblSubtitle.Size = new Size(784, 20);

            // gbxInstructions
            this.rtbInstructions.Location = new Point(8, 20);
            this.rtbInstructions.Size = new Size(768, 68);
            this.rtbInstructions.ReadOnly = true;
            this.rtbInstructions.BackColor = SystemColors.Window;
            this.gbxInstructions.Location = new Point(8, 56);
            this.gbxInstructions.Size = new Size(784, 96);
            this.gbxInstructions.Controls.Add(this.rtbInstructions);

            // pnlTests: a check box for each heater TIS; btnShow checks which selected TIS can run
            this.pnlTests.Location = new Point(8, 158);
            this.pnlTests.Size = new Size(680, 28);
            this.btnShow.Location = new Point(700, 158);
            this.btnShow.Size = new Size(92, 26);
            this.btnShow.Click += new System.EventHandler(this.btnShow_Click);

            // gbxStatus
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(768, 44);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.gbxStatus.Location = new Point(8, 192);
            this.gbxStatus.Size = new Size(784, 72);
            this.gbxStatus.Controls.Add(this.rtbStatus);

            // gbxMonitors: the monitor grid, a header row and a row a heater TIS
            this.gridMonitors.Location = new Point(8, 20);
            this.gridMonitors.Size = new Size(768, 102);
            this.gridMonitors.Rows.Count = 1;
            this.gridMonitors.Rows.Fixed = 1;
            this.gridMonitors.Cols.Count = TestConstants.ColumnCount;
            this.gridMonitors.Cols.Fixed = 0;
            this.gridMonitors.Cols[TestConstants.RelayColumn].Width = 215;
            this.gridMonitors.Cols[TestConstants.SelectionColumn].Width = 60;
            this.gridMonitors.Cols[TestConstants.TimerColumn].Width = 65;
            this.gridMonitors.Cols[TestConstants.NumberOfAttemptsColumn].Width = 125;
            this.gridMonitors.Cols[TestConstants.MaximumRetriesColumn].Width = 105;
            this.gridMonitors.ExtendLastCol = true;
            this.gridMonitors.AllowEditing = false;
            this.gbxMonitors.Location = new Point(8, 270);
            this.gbxMonitors.Size = new Size(784, 130);
            this.gbxMonitors.Controls.Add(this.gridMonitors);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.OnLoadUIPage += new System.EventHandler(this.pnlParent_OnLoadUIPage);
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.gbxInstructions);
            this.pnlParent.Controls.Add(this.pnlTests);
            this.pnlParent.Controls.Add(this.btnShow);
            this.pnlParent.Controls.Add(this.gbxStatus);
            this.pnlParent.Controls.Add(this.gbxMonitors);

            // TestView
            this.ClientSize = new Size(800, 408);
            this.Controls.Add(this.pnlParent);
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).EndInit();
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
