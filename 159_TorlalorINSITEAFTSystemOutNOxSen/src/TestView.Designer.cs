using System.Drawing;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.AFTSystemOutNOxSensorTest
{
    public partial class TestView
    {
        private System.ComponentModel.IContainer components = null;

        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private GroupBox gbxInstructions;
        private Label lblInstructions;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
        private GroupBox gbxMonitors;
        private C1.Win.C1FlexGrid.C1FlexGrid gridMonitors;
        private GroupBox gbxResults;
        private C1.Win.C1FlexGrid.C1FlexGrid gridResults;
        private Button btnSave;
        private Button btnPrint;
        private Button btnPrintPreview;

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
            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.gbxInstructions = new GroupBox();
            this.lblInstructions = new Label();
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.gbxMonitors = new GroupBox();
            this.gridMonitors = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gbxResults = new GroupBox();
            this.gridResults = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnSave = new Button();
            this.btnPrint = new Button();
            this.btnPrintPreview = new Button();
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.gridResults).BeginInit();
            this.pnlParent.SuspendLayout();
            this.SuspendLayout();

            // lblTitle, lblSubtitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(944, 22);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 11F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 32);
            this.lblSubtitle.Size = new Size(944, 34);

            // gbxInstructions: what to do before the start
            this.lblInstructions.Location = new Point(8, 18);
            this.lblInstructions.Size = new Size(928, 40);
            this.gbxInstructions.Location = new Point(8, 70);
            this.gbxInstructions.Size = new Size(944, 64);
            this.gbxInstructions.Controls.Add(this.lblInstructions);

            // gbxStatus: the test's status
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(928, 36);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.gbxStatus.Location = new Point(8, 140);
            this.gbxStatus.Size = new Size(944, 64);
            this.gbxStatus.Controls.Add(this.rtbStatus);

            // gbxMonitors: the monitor grid (name, value, unit), a header row and a row a parameter
            this.gridMonitors.Location = new Point(8, 20);
            this.gridMonitors.Size = new Size(460, 300);
            this.gridMonitors.Rows.Count = 1;
            this.gridMonitors.Cols.Count = TestConstants.UnitsColumnIndex + 1;
            this.gridMonitors.Cols[TestConstants.NameColumnIndex].Width = 300;
            this.gridMonitors.Cols[TestConstants.ValueColumnIndex].Width = 80;
            this.gridMonitors.Cols[TestConstants.UnitsColumnIndex].Width = 60;
            this.gridMonitors.AllowEditing = false;
            this.gbxMonitors.Location = new Point(8, 210);
            this.gbxMonitors.Size = new Size(476, 328);
            this.gbxMonitors.Controls.Add(this.gridMonitors);

            // gbxResults: the results grid (name, value, unit) and the report's buttons
            this.gridResults.Location = new Point(8, 20);
            this.gridResults.Size = new Size(444, 264);
            this.gridResults.Rows.Count = 1;
            this.gridResults.Cols.Count = TestConstants.UnitsColumnIndex + 1;
            this.gridResults.Cols[TestConstants.NameColumnIndex].Width = 284;
            this.gridResults.Cols[TestConstants.ValueColumnIndex].Width = 80;
            this.gridResults.Cols[TestConstants.UnitsColumnIndex].Width = 60;
            this.gridResults.AllowEditing = false;
            this.btnSave.Location = new Point(8, 292);
            this.btnSave.Size = new Size(112, 26);
            this.btnSave.Text = "Save Report";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.btnPrint.Location = new Point(128, 292);
            this.btnPrint.Size = new Size(112, 26);
            this.btnPrint.Text = "Print";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            this.btnPrintPreview.Location = new Point(248, 292);
            this.btnPrintPreview.Size = new Size(112, 26);
            this.btnPrintPreview.Text = "Print Preview";
            this.btnPrintPreview.Click += new System.EventHandler(this.btnPrintPreview_Click);
            this.gbxResults.Location = new Point(492, 210);
            this.gbxResults.Size = new Size(460, 328);
            this.gbxResults.Text = "Results";
            this.gbxResults.Controls.Add(this.gridResults);
            this.gbxResults.Controls.Add(this.btnSave);
            this.gbxResults.Controls.Add(this.btnPrint);
            this.gbxResults.Controls.Add(this.btnPrintPreview);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.OnLoadUIPage += new System.EventHandler(this.pnlParent_OnLoadUIPage);
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.gbxInstructions);
            this.pnlParent.Controls.Add(this.gbxStatus);
            this.pnlParent.Controls.Add(this.gbxMonitors);
            this.pnlParent.Controls.Add(this.gbxResults);

            // TestView
            this.ClientSize = new Size(960, 546);
            this.Controls.Add(this.pnlParent);
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.gridResults).EndInit();
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
