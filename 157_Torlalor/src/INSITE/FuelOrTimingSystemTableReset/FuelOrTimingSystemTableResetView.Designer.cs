using System.Drawing;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.FuelOrTimingSystemTableReset
{
    public partial class FuelOrTimingSystemTableResetView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private GroupBox gbxInstructions;
        private RichTextBox rtbInstructions;
        private Button btnShow;
        private Label lblComponent;
        private ComboBox cboComponent;
        private Button btnReset;
        private Button btnHelp;
        private GroupBox gbxStatus;
        private TextBox txtStatus;

        /// <summary>
        /// Creates and lays out the page's controls; their texts are set when the page is
        /// initialized.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlParent = new CustomPanel();
            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.gbxInstructions = new GroupBox();
            this.rtbInstructions = new RichTextBox();
            this.btnShow = new Button();
            this.lblComponent = new Label();
            this.cboComponent = new ComboBox();
            this.btnReset = new Button();
            this.btnHelp = new Button();
            this.gbxStatus = new GroupBox();
            this.txtStatus = new TextBox();
            this.pnlParent.SuspendLayout();
            this.gbxInstructions.SuspendLayout();
            this.gbxStatus.SuspendLayout();
            this.SuspendLayout();

            // title and subtitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(624, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 36);
            this.lblSubtitle.Size = new Size(624, 20);

            // gbxInstructions
            this.rtbInstructions.Location = new Point(8, 20);
            this.rtbInstructions.Size = new Size(500, 64);
            this.rtbInstructions.ReadOnly = true;
            this.rtbInstructions.BackColor = SystemColors.Window;
            this.btnShow.Location = new Point(516, 20);
            this.btnShow.Size = new Size(100, 28);
            this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
            this.gbxInstructions.Location = new Point(8, 60);
            this.gbxInstructions.Size = new Size(624, 92);
            this.gbxInstructions.Controls.Add(this.rtbInstructions);
            this.gbxInstructions.Controls.Add(this.btnShow);

            // the replaced component and the buttons
            this.lblComponent.Location = new Point(8, 166);
            this.lblComponent.Size = new Size(180, 20);
            this.cboComponent.Location = new Point(192, 164);
            this.cboComponent.Size = new Size(320, 24);
            this.cboComponent.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboComponent.SelectedIndexChanged += new System.EventHandler(this.cboComponent_SelectedIndexChanged);
            this.btnReset.Location = new Point(192, 198);
            this.btnReset.Size = new Size(100, 28);
            this.btnReset.Enabled = false;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            this.btnHelp.Location = new Point(532, 198);
            this.btnHelp.Size = new Size(100, 28);
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);

            // gbxStatus
            this.txtStatus.Location = new Point(8, 20);
            this.txtStatus.Size = new Size(608, 24);
            this.txtStatus.ReadOnly = true;
            this.gbxStatus.Location = new Point(8, 236);
            this.gbxStatus.Size = new Size(624, 56);
            this.gbxStatus.Controls.Add(this.txtStatus);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.gbxInstructions);
            this.pnlParent.Controls.Add(this.lblComponent);
            this.pnlParent.Controls.Add(this.cboComponent);
            this.pnlParent.Controls.Add(this.btnReset);
            this.pnlParent.Controls.Add(this.btnHelp);
            this.pnlParent.Controls.Add(this.gbxStatus);

            // FuelOrTimingSystemTableResetView
            this.ClientSize = new Size(640, 300);
            this.Controls.Add(this.pnlParent);
            this.Load += new System.EventHandler(this.FuelOrTimingSystemTableResetView_Load);
            this.gbxStatus.ResumeLayout(false);
            this.gbxStatus.PerformLayout();
            this.gbxInstructions.ResumeLayout(false);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
