using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.AirHandlingPerformanceTest
{
    public partial class TestView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
        private GroupBox gbxMonitors;
        private C1FlexGrid gridParameters;
        private Button buttonStart;
        private Button buttonStop;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the page's controls; their texts are set when the page loads, the
        /// grid's columns by the presenter.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            pnlParent = new CustomPanel();
            lblTitle = new Label();
            lblSubtitle = new Label();
            gbxStatus = new GroupBox();
            rtbStatus = new RichTextBox();
            gbxMonitors = new GroupBox();
            gridParameters = new C1FlexGrid();
            buttonStart = new Button();
            buttonStop = new Button();
            ((System.ComponentModel.ISupportInitialize)gridParameters).BeginInit();
            pnlParent.SuspendLayout();
            gbxStatus.SuspendLayout();
            gbxMonitors.SuspendLayout();
            SuspendLayout();

            // title and subtitle
            lblTitle.Location = new Point(8, 8);
            lblTitle.Size = new Size(664, 24);
            lblTitle.Font = new Font(Font.FontFamily, 12F, FontStyle.Bold);
            lblSubtitle.Location = new Point(8, 36);
            lblSubtitle.Size = new Size(664, 32);

            // gbxStatus: the status, repair decision or abort reason
            rtbStatus.Location = new Point(8, 20);
            rtbStatus.Size = new Size(648, 60);
            rtbStatus.ReadOnly = true;
            rtbStatus.BackColor = SystemColors.Window;
            gbxStatus.Location = new Point(8, 72);
            gbxStatus.Size = new Size(664, 88);
            gbxStatus.Controls.Add(rtbStatus);

            // gbxMonitors: the parameter grid (name, value, unit) under its header row
            gridParameters.Location = new Point(8, 20);
            gridParameters.Size = new Size(648, 330);
            gbxMonitors.Location = new Point(8, 168);
            gbxMonitors.Size = new Size(664, 358);
            gbxMonitors.Controls.Add(gridParameters);

            // Start and Stop
            buttonStart.Text = "Start";
            buttonStart.Location = new Point(8, 534);
            buttonStart.Click += new System.EventHandler(ButtonStart_Click);
            buttonStop.Text = "Stop";
            buttonStop.Location = new Point(92, 534);
            buttonStop.Enabled = false;
            buttonStop.Click += new System.EventHandler(ButtonStop_Click);

            // pnlParent
            pnlParent.Dock = DockStyle.Fill;
            pnlParent.Controls.Add(lblTitle);
            pnlParent.Controls.Add(lblSubtitle);
            pnlParent.Controls.Add(gbxStatus);
            pnlParent.Controls.Add(gbxMonitors);
            pnlParent.Controls.Add(buttonStart);
            pnlParent.Controls.Add(buttonStop);

            // TestView
            ClientSize = new Size(680, 568);
            Controls.Add(pnlParent);
            Load += new System.EventHandler(TestView_Load);
            ((System.ComponentModel.ISupportInitialize)gridParameters).EndInit();
            gbxMonitors.ResumeLayout(false);
            gbxStatus.ResumeLayout(false);
            pnlParent.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
