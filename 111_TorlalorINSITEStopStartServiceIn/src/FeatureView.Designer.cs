using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.StopStartServiceInhibit
{
    public partial class FeatureView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private Button btnHelp;
        private GroupBox gbxInstructions;
        private Label lblInstructions;
        private GroupBox gbxFeature;
        private Button btnStartStop;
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
        /// Creates and lays out the page's controls; their texts are set when the page loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlParent = new CustomPanel();
            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.btnHelp = new Button();
            this.gbxInstructions = new GroupBox();
            this.lblInstructions = new Label();
            this.gbxFeature = new GroupBox();
            this.btnStartStop = new Button();
            this.gbxMonitors = new GroupBox();
            this.gridMonitors = new C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).BeginInit();
            this.pnlParent.SuspendLayout();
            this.gbxInstructions.SuspendLayout();
            this.gbxFeature.SuspendLayout();
            this.gbxMonitors.SuspendLayout();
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

            // gbxInstructions
            this.lblInstructions.Location = new Point(8, 20);
            this.lblInstructions.Size = new Size(608, 72);
            this.gbxInstructions.Location = new Point(8, 84);
            this.gbxInstructions.Size = new Size(624, 100);
            this.gbxInstructions.Controls.Add(this.lblInstructions);

            // gbxFeature: Start, or Stop while the inhibit runs
            this.btnStartStop.Location = new Point(8, 20);
            this.btnStartStop.Size = new Size(100, 28);
            this.btnStartStop.Click += new System.EventHandler(this.btnStartStop_Click);
            this.gbxFeature.Location = new Point(8, 192);
            this.gbxFeature.Size = new Size(624, 56);
            this.gbxFeature.Controls.Add(this.btnStartStop);

            // gbxMonitors: the parameter and its value
            this.gridMonitors.Location = new Point(8, 20);
            this.gridMonitors.Size = new Size(608, 64);
            this.gridMonitors.Rows.Count = 1;
            this.gridMonitors.Cols.Count = (int)GridColumnIndex.ValueColumnIndex + 1;
            this.gridMonitors.Cols[(int)GridColumnIndex.ParameterColumnIndex].Width = 400;
            this.gridMonitors.Cols[(int)GridColumnIndex.ValueColumnIndex].Width = 200;
            this.gridMonitors.AllowEditing = false;
            this.gbxMonitors.Location = new Point(8, 256);
            this.gbxMonitors.Size = new Size(624, 92);
            this.gbxMonitors.Controls.Add(this.gridMonitors);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.OnLoadUIPage += new System.EventHandler(this.pnlParent_OnLoadUIPage);
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.btnHelp);
            this.pnlParent.Controls.Add(this.gbxInstructions);
            this.pnlParent.Controls.Add(this.gbxFeature);
            this.pnlParent.Controls.Add(this.gbxMonitors);

            // FeatureView
            this.ClientSize = new Size(640, 356);
            this.Controls.Add(this.pnlParent);
            this.gbxMonitors.ResumeLayout(false);
            this.gbxFeature.ResumeLayout(false);
            this.gbxInstructions.ResumeLayout(false);
            this.pnlParent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).EndInit();
            this.ResumeLayout(false);
        }
    }
}
