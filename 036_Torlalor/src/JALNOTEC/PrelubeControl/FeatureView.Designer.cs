using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.JALNOTEC.PrelubeControl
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
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
        private PictureBox picStatus;
        private Label lblWarning;
        private GroupBox gbxMonitors;
        private C1FlexGrid grdMonitors;
        private Button btnStartStop;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the page's controls; their texts come from the string provider.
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
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.picStatus = new PictureBox();
            this.lblWarning = new Label();
            this.gbxMonitors = new GroupBox();
            this.grdMonitors = new C1FlexGrid();
            this.btnStartStop = new Button();
            this.pnlParent.SuspendLayout();
            this.gbxInstructions.SuspendLayout();
            this.gbxStatus.SuspendLayout();
            this.gbxMonitors.SuspendLayout();
            this.SuspendLayout();

            // title, subtitle and help
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(456, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 36);
            this.lblSubtitle.Size = new Size(456, 20);
            this.btnHelp.Location = new Point(472, 8);
            this.btnHelp.Size = new Size(80, 24);
            this.btnHelp.Text = "Help";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);

            // gbxInstructions
            this.lblInstructions.Location = new Point(8, 20);
            this.lblInstructions.Size = new Size(528, 36);
            this.gbxInstructions.Location = new Point(8, 60);
            this.gbxInstructions.Size = new Size(544, 64);
            this.gbxInstructions.Controls.Add(this.lblInstructions);

            // gbxStatus: the status, the messages, their icon and the warning text
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(492, 60);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.picStatus.Location = new Point(508, 20);
            this.picStatus.Size = new Size(32, 32);
            this.lblWarning.Location = new Point(8, 84);
            this.lblWarning.Size = new Size(528, 20);
            this.lblWarning.ForeColor = Color.DarkRed;
            this.gbxStatus.Location = new Point(8, 128);
            this.gbxStatus.Size = new Size(544, 108);
            this.gbxStatus.Controls.Add(this.rtbStatus);
            this.gbxStatus.Controls.Add(this.picStatus);
            this.gbxStatus.Controls.Add(this.lblWarning);

            // gbxMonitors: parameter, value, unit
            this.grdMonitors.Location = new Point(8, 20);
            this.grdMonitors.Size = new Size(528, 120);
            this.grdMonitors.AllowEditing = false;
            this.grdMonitors.Cols.Count = 3;
            this.grdMonitors.Cols.Fixed = 0;
            this.grdMonitors.Rows.Count = 1;
            this.grdMonitors.Rows.Fixed = 1;
            this.grdMonitors.Cols[0].Width = 260;
            this.grdMonitors.Cols[1].Width = 180;
            this.grdMonitors.Cols[2].Width = 80;
            this.gbxMonitors.Location = new Point(8, 240);
            this.gbxMonitors.Size = new Size(544, 148);
            this.gbxMonitors.Controls.Add(this.grdMonitors);

            // btnStartStop
            this.btnStartStop.Location = new Point(472, 396);
            this.btnStartStop.Size = new Size(80, 24);
            this.btnStartStop.Text = "Start";
            this.btnStartStop.Click += new System.EventHandler(this.btnStartStop_Click);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.btnHelp);
            this.pnlParent.Controls.Add(this.gbxInstructions);
            this.pnlParent.Controls.Add(this.gbxStatus);
            this.pnlParent.Controls.Add(this.gbxMonitors);
            this.pnlParent.Controls.Add(this.btnStartStop);

            // FeatureView
            this.ClientSize = new Size(560, 428);
            this.Controls.Add(this.pnlParent);
            this.Load += new System.EventHandler(this.FeatureView_Load);
            this.gbxMonitors.ResumeLayout(false);
            this.gbxStatus.ResumeLayout(false);
            this.gbxInstructions.ResumeLayout(false);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
