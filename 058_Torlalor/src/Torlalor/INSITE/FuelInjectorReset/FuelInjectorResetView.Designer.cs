using System.Drawing;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.FuelInjectorReset
{
    public partial class FuelInjectorResetView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblInstructions;
        private Label lblInjectorCount;
        private GroupBox gbxInjectors;
        private Panel pnlInjectors;
        private Button btnReset;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;

        /// <summary>
        /// Creates and lays out the page's controls; their texts are set in Init, and a button an
        /// injector is added to pnlInjectors once the ECM has given the number of injectors.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlParent = new CustomPanel();
            this.lblInstructions = new Label();
            this.lblInjectorCount = new Label();
            this.gbxInjectors = new GroupBox();
            this.pnlInjectors = new Panel();
            this.btnReset = new Button();
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.gbxInjectors.SuspendLayout();
            this.gbxStatus.SuspendLayout();
            this.pnlParent.SuspendLayout();
            this.SuspendLayout();

            this.lblInstructions.Location = new Point(8, 8);
            this.lblInstructions.Size = new Size(624, 40);
            this.lblInjectorCount.Location = new Point(8, 52);
            this.lblInjectorCount.Size = new Size(624, 20);

            // gbxInjectors: up to MaxInjectorsPerColumn injector buttons a column
            this.pnlInjectors.Location = new Point(8, 20);
            this.pnlInjectors.Size = new Size(608, 312);
            this.pnlInjectors.AutoScroll = true;
            this.gbxInjectors.Location = new Point(8, 76);
            this.gbxInjectors.Size = new Size(624, 340);
            this.gbxInjectors.Controls.Add(this.pnlInjectors);

            this.btnReset.Location = new Point(8, 424);
            this.btnReset.Size = new Size(100, 28);
            this.btnReset.Enabled = false;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);

            // gbxStatus
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(608, 84);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.gbxStatus.Location = new Point(8, 460);
            this.gbxStatus.Size = new Size(624, 112);
            this.gbxStatus.Controls.Add(this.rtbStatus);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.lblInstructions);
            this.pnlParent.Controls.Add(this.lblInjectorCount);
            this.pnlParent.Controls.Add(this.gbxInjectors);
            this.pnlParent.Controls.Add(this.btnReset);
            this.pnlParent.Controls.Add(this.gbxStatus);

            // FuelInjectorResetView
            this.ClientSize = new Size(640, 580);
            this.Controls.Add(this.pnlParent);
            this.gbxInjectors.ResumeLayout(false);
            this.gbxStatus.ResumeLayout(false);
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
