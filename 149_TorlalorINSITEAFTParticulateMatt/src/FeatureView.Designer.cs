using System.Drawing;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.AFTParticulateMatterSensorRegenII
{
    public partial class FeatureView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private GroupBox gbxInstructions;
        private Label lblInstructions;
        private Button btnOk;
        private Button btnHelp;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
        private GroupBox gbxMonitors;
        private C1.Win.C1FlexGrid.C1FlexGrid gridMonitors;

        /// <summary>
        /// Creates and lays out the page's controls; their texts are set in Init and when the page
        /// loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlParent = new CustomPanel();
            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.gbxInstructions = new GroupBox();
            this.lblInstructions = new Label();
            this.btnOk = new Button();
            this.btnHelp = new Button();
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.gbxMonitors = new GroupBox();
            this.gridMonitors = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).BeginInit();
            this.pnlParent.SuspendLayout();
            this.gbxInstructions.SuspendLayout();
            this.gbxStatus.SuspendLayout();
            this.gbxMonitors.SuspendLayout();
            this.SuspendLayout();

            // title and subtitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(624, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 36);
            this.lblSubtitle.Size = new Size(624, 24);

            // gbxInstructions
            this.lblInstructions.Location = new Point(8, 20);
            this.lblInstructions.Size = new Size(608, 48);
            this.gbxInstructions.Location = new Point(8, 64);
            this.gbxInstructions.Size = new Size(624, 76);
            this.gbxInstructions.Controls.Add(this.lblInstructions);

            // the buttons: OK starts the regeneration
            this.btnOk.Location = new Point(8, 148);
            this.btnOk.Size = new Size(100, 28);
            this.btnOk.Enabled = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnHelp.Location = new Point(532, 148);
            this.btnHelp.Size = new Size(100, 28);
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);

            // gbxStatus
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(608, 56);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.gbxStatus.Location = new Point(8, 184);
            this.gbxStatus.Size = new Size(624, 84);
            this.gbxStatus.Controls.Add(this.rtbStatus);

            // gbxMonitors: the monitor grid (name, value, units), a header row and a row a monitor
            this.gridMonitors.Location = new Point(8, 20);
            this.gridMonitors.Size = new Size(608, 72);
            this.gridMonitors.Rows.Count = 1;
            this.gridMonitors.Cols.Count = UnitsColumnIndex + 1;
            this.gridMonitors.Cols[NameColumnIndex].Width = 320;
            this.gridMonitors.Cols[ValueColumnIndex].Width = 160;
            this.gridMonitors.Cols[UnitsColumnIndex].Width = 100;
            this.gridMonitors.AllowEditing = false;
            this.gbxMonitors.Location = new Point(8, 276);
            this.gbxMonitors.Size = new Size(624, 100);
            this.gbxMonitors.Controls.Add(this.gridMonitors);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.OnLoadUIPage += new System.EventHandler(this.pnlParent_OnLoadUIPage);
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.gbxInstructions);
            this.pnlParent.Controls.Add(this.btnOk);
            this.pnlParent.Controls.Add(this.btnHelp);
            this.pnlParent.Controls.Add(this.gbxStatus);
            this.pnlParent.Controls.Add(this.gbxMonitors);

            // FeatureView
            this.ClientSize = new Size(640, 384);
            this.Controls.Add(this.pnlParent);
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).EndInit();
            this.gbxMonitors.ResumeLayout(false);
            this.gbxStatus.ResumeLayout(false);
            this.gbxInstructions.ResumeLayout(false);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
