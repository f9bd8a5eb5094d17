using System.Drawing;
using System.Windows.Forms;

namespace Torlalor.INSITE.AFTSCRMaintenance
{
    public partial class FeatureView
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private Label lblSubtitle;
        private Label lblResetOptions;
        private ComboBox cboReplacementOptions;
        private CheckBox chkPerformInducementCheck;
        private Button btnPerformReset;
        private GroupBox gbxStatus;
        private TextBox txtStatus;
        private Button btnHelp;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the page's controls; their texts are set in Init.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.lblResetOptions = new Label();
            this.cboReplacementOptions = new ComboBox();
            this.chkPerformInducementCheck = new CheckBox();
            this.btnPerformReset = new Button();
            this.gbxStatus = new GroupBox();
            this.txtStatus = new TextBox();
            this.btnHelp = new Button();
            this.gbxStatus.SuspendLayout();
            this.SuspendLayout();

            // lblTitle, lblSubtitle
            this.lblTitle.Location = new Point(12, 9);
            this.lblTitle.Size = new Size(470, 20);
            this.lblTitle.Font = new Font(this.Font, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(12, 32);
            this.lblSubtitle.Size = new Size(470, 20);

            // lblResetOptions, cboReplacementOptions: the replaced component
            this.lblResetOptions.Location = new Point(12, 64);
            this.lblResetOptions.Size = new Size(300, 18);
            this.cboReplacementOptions.Name = "cboReplacementOptions";
            this.cboReplacementOptions.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboReplacementOptions.Location = new Point(12, 84);
            this.cboReplacementOptions.Size = new Size(300, 21);
            this.cboReplacementOptions.SelectedIndexChanged += new System.EventHandler(this.cboReplacementOptions_SelectedIndexChanged);

            // chkPerformInducementCheck: check the status after the reset
            this.chkPerformInducementCheck.Name = "chkPerformInducementCheck";
            this.chkPerformInducementCheck.Location = new Point(12, 114);
            this.chkPerformInducementCheck.Size = new Size(300, 22);
            this.chkPerformInducementCheck.Enabled = false;

            // btnPerformReset
            this.btnPerformReset.Name = "btnPerformReset";
            this.btnPerformReset.Location = new Point(332, 82);
            this.btnPerformReset.Size = new Size(150, 25);
            this.btnPerformReset.Enabled = false;
            this.btnPerformReset.Click += new System.EventHandler(this.btnPerformReset_Click);

            // gbxStatus, txtStatus
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.Multiline = true;
            this.txtStatus.ReadOnly = true;
            this.txtStatus.BackColor = SystemColors.Window;
            this.txtStatus.Location = new Point(8, 20);
            this.txtStatus.Size = new Size(454, 92);
            this.gbxStatus.Location = new Point(12, 146);
            this.gbxStatus.Size = new Size(470, 122);
            this.gbxStatus.Controls.Add(this.txtStatus);

            // btnHelp: no help provider is in the build, so it stays hidden
            this.btnHelp.Location = new Point(407, 280);
            this.btnHelp.Size = new Size(75, 25);
            this.btnHelp.Visible = false;

            // FeatureView
            this.ClientSize = new Size(494, 316);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblSubtitle);
            this.Controls.Add(this.lblResetOptions);
            this.Controls.Add(this.cboReplacementOptions);
            this.Controls.Add(this.chkPerformInducementCheck);
            this.Controls.Add(this.btnPerformReset);
            this.Controls.Add(this.gbxStatus);
            this.Controls.Add(this.btnHelp);
            this.gbxStatus.ResumeLayout(false);
            this.gbxStatus.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
