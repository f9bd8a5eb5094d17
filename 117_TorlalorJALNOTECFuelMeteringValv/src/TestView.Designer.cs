using System.Drawing;
using System.Windows.Forms;

namespace Torlalor.JALNOTEC.FuelMeteringValveInjectorOverride
{
    public partial class TestView
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private Label lblSubtitle;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
        private GroupBox gbxInjectors;
        private FlowLayoutPanel pnlInjectors;
        private Button btnSelect;
        private Button btnRestore;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the page's controls; their texts come from the presenter, the
        /// injectors' check boxes from the ECM.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.gbxInjectors = new GroupBox();
            this.pnlInjectors = new FlowLayoutPanel();
            this.btnSelect = new Button();
            this.btnRestore = new Button();
            this.gbxStatus.SuspendLayout();
            this.gbxInjectors.SuspendLayout();
            this.SuspendLayout();

            // lblTitle, lblSubtitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(624, 20);
            this.lblTitle.Font = new Font(this.Font, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 32);
            this.lblSubtitle.Size = new Size(624, 40);

            // gbxStatus
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(608, 48);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.gbxStatus.Location = new Point(8, 76);
            this.gbxStatus.Size = new Size(624, 76);
            this.gbxStatus.Controls.Add(this.rtbStatus);

            // gbxInjectors: a check box an injector, then Select and Restore
            this.pnlInjectors.Location = new Point(8, 20);
            this.pnlInjectors.Size = new Size(608, 60);
            this.btnSelect.Location = new Point(8, 88);
            this.btnSelect.Size = new Size(96, 24);
            this.btnSelect.Enabled = false;
            this.btnSelect.Click += new System.EventHandler(this.OnSelectButtonClick);
            this.btnRestore.Location = new Point(112, 88);
            this.btnRestore.Size = new Size(96, 24);
            this.btnRestore.Enabled = false;
            this.btnRestore.Click += new System.EventHandler(this.OnRestoreButtonClick);
            this.gbxInjectors.Location = new Point(8, 160);
            this.gbxInjectors.Size = new Size(624, 120);
            this.gbxInjectors.Controls.Add(this.pnlInjectors);
            this.gbxInjectors.Controls.Add(this.btnSelect);
            this.gbxInjectors.Controls.Add(this.btnRestore);

            // TestView
            this.ClientSize = new Size(640, 288);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblSubtitle);
            this.Controls.Add(this.gbxStatus);
            this.Controls.Add(this.gbxInjectors);
            this.gbxInjectors.ResumeLayout(false);
            this.gbxStatus.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
