using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.JALNOTEC.AFTCBPMatterSensorRegenerationTest
{
   public partial class TestView
   {
      private System.ComponentModel.IContainer components = null;
      private CustomPanel pnlParent;
      private Label lblTitle;
      private Label lblSubtitle;
      private GroupBox gbxPrecondition;
      private Label lblInstructions;
      private Button btnShow;
      private GroupBox gbxStatus;
      private RichTextBox rtbStatus;
      private ProgressBar prgTest;
      private GroupBox gbxMonitors;
      private C1FlexGrid gridMonitors;

      /// <summary>
      /// Creates and lays out the page's controls; their texts are set when the page loads, but
      /// for the monitor grid's header row.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         this.pnlParent = new CustomPanel();
         this.lblTitle = new Label();
         this.lblSubtitle = new Label();
         this.gbxPrecondition = new GroupBox();
         this.lblInstructions = new Label();
         this.btnShow = new Button();
         this.gbxStatus = new GroupBox();
         this.rtbStatus = new RichTextBox();
         this.prgTest = new ProgressBar();
         this.gbxMonitors = new GroupBox();
         this.gridMonitors = new C1FlexGrid();
         ((System.ComponentModel.ISupportInitialize)this.gridMonitors).BeginInit();
         this.pnlParent.SuspendLayout();
         this.gbxPrecondition.SuspendLayout();
         this.gbxStatus.SuspendLayout();
         this.gbxMonitors.SuspendLayout();
         this.SuspendLayout();

         // title and subtitle
         this.lblTitle.Location = new Point(8, 8);
         this.lblTitle.Size = new Size(624, 24);
         this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
         this.lblSubtitle.Location = new Point(8, 36);
         this.lblSubtitle.Size = new Size(624, 40);

         // gbxPrecondition: the instructions and Show, which checks the precondition again
         this.lblInstructions.Location = new Point(8, 20);
         this.lblInstructions.Size = new Size(512, 44);
         this.btnShow.Location = new Point(536, 28);
         this.btnShow.Size = new Size(80, 24);
         this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
         this.gbxPrecondition.Location = new Point(8, 80);
         this.gbxPrecondition.Size = new Size(624, 72);
         this.gbxPrecondition.Controls.Add(this.lblInstructions);
         this.gbxPrecondition.Controls.Add(this.btnShow);

         // gbxStatus: the status and, while the test runs, the progress bar
         this.rtbStatus.Location = new Point(8, 20);
         this.rtbStatus.Size = new Size(608, 48);
         this.rtbStatus.ReadOnly = true;
         this.rtbStatus.BackColor = SystemColors.Window;
         this.prgTest.Location = new Point(8, 72);
         this.prgTest.Size = new Size(608, 16);
         this.prgTest.Style = ProgressBarStyle.Marquee;
         this.prgTest.Visible = false;
         this.gbxStatus.Location = new Point(8, 160);
         this.gbxStatus.Size = new Size(624, 96);
         this.gbxStatus.Controls.Add(this.rtbStatus);
         this.gbxStatus.Controls.Add(this.prgTest);

         // gbxMonitors: the monitor grid (name, value, units) under its header row
         this.gridMonitors.Location = new Point(8, 20);
         this.gridMonitors.Size = new Size(608, 112);
         this.gridMonitors.Rows.Count = TestConstants.RoWOfMonitorParamater1;
         this.gridMonitors.Cols.Count = 3;
         this.gridMonitors.Cols[TestConstants.NameColumnIndex].Width = 300;
         this.gridMonitors.Cols[TestConstants.ValueColumnIndex].Width = 200;
         this.gridMonitors.Cols[TestConstants.UnitsColumnIndex].Width = 100;
         this.gridMonitors[0, TestConstants.NameColumnIndex] = "Parameter";
         this.gridMonitors[0, TestConstants.ValueColumnIndex] = "Value";
         this.gridMonitors[0, TestConstants.UnitsColumnIndex] = "Units";
         this.gridMonitors.AllowEditing = false;
         this.gbxMonitors.Location = new Point(8, 264);
         this.gbxMonitors.Size = new Size(624, 140);
         this.gbxMonitors.Controls.Add(this.gridMonitors);

         // pnlParent
         this.pnlParent.Dock = DockStyle.Fill;
         this.pnlParent.Controls.Add(this.lblTitle);
         this.pnlParent.Controls.Add(this.lblSubtitle);
         this.pnlParent.Controls.Add(this.gbxPrecondition);
         this.pnlParent.Controls.Add(this.gbxStatus);
         this.pnlParent.Controls.Add(this.gbxMonitors);

         // TestView
         this.ClientSize = new Size(640, 412);
         this.Controls.Add(this.pnlParent);
         this.Load += new System.EventHandler(this.TestView_Load);
         ((System.ComponentModel.ISupportInitialize)this.gridMonitors).EndInit();
         this.gbxMonitors.ResumeLayout(false);
         this.gbxStatus.ResumeLayout(false);
         this.gbxPrecondition.ResumeLayout(false);
         this.pnlParent.ResumeLayout(false);
         this.ResumeLayout(false);
      }
   }
}
