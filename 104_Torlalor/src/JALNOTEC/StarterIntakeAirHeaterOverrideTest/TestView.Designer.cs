using System.Drawing;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.JALNOTEC.StarterIntakeAirHeaterOverrideTest
{
    public partial class TestView
    {
        private System.ComponentModel.IContainer components = null;

        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private GroupBox gbxInput;
        private RadioButton rbOff;
        private RadioButton rbOn;
        private GroupBox gbxStatus;
        private Label lblStatus;
        private Label lblMessage;
        private GroupBox gbxMonitors;
        private System.Windows.Forms.DataGridView dgvMonitors;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the page's controls; their texts come from the test's resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlParent = new CustomPanel();
            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.gbxInput = new GroupBox();
            this.rbOff = new RadioButton();
            this.rbOn = new RadioButton();
            this.gbxStatus = new GroupBox();
            this.lblStatus = new Label();
            this.lblMessage = new Label();
            this.gbxMonitors = new GroupBox();
            this.dgvMonitors = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)this.dgvMonitors).BeginInit();
            this.pnlParent.SuspendLayout();
            this.SuspendLayout();

            // title and subtitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(544, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 36);
            this.lblSubtitle.Size = new Size(544, 32);

            // gbxInput: the heater command (off is chosen to begin with)
            this.rbOff.Location = new Point(12, 20);
            this.rbOff.Size = new Size(120, 24);
            this.rbOff.Checked = true;
            this.rbOn.Location = new Point(140, 20);
            this.rbOn.Size = new Size(120, 24);
            this.gbxInput.Location = new Point(8, 72);
            this.gbxInput.Size = new Size(544, 52);
            this.gbxInput.Controls.Add(this.rbOff);
            this.gbxInput.Controls.Add(this.rbOn);

            // gbxStatus: the test's status and what an operation's error says
            this.lblStatus.Location = new Point(12, 20);
            this.lblStatus.Size = new Size(520, 20);
            this.lblMessage.Location = new Point(12, 44);
            this.lblMessage.Size = new Size(520, 32);
            this.lblMessage.ForeColor = Color.DarkRed;
            this.gbxStatus.Location = new Point(8, 128);
            this.gbxStatus.Size = new Size(544, 84);
            this.gbxStatus.Controls.Add(this.lblStatus);
            this.gbxStatus.Controls.Add(this.lblMessage);

            // gbxMonitors: the row names, then a column a monitor parameter
            this.dgvMonitors.Location = new Point(8, 20);
            this.dgvMonitors.Size = new Size(528, 96);
            this.dgvMonitors.ColumnCount = 3;
            this.dgvMonitors.AllowUserToAddRows = false;
            this.dgvMonitors.AllowUserToDeleteRows = false;
            this.dgvMonitors.ReadOnly = true;
            this.dgvMonitors.RowHeadersVisible = false;
            this.dgvMonitors.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.gbxMonitors.Location = new Point(8, 216);
            this.gbxMonitors.Size = new Size(544, 124);
            this.gbxMonitors.Controls.Add(this.dgvMonitors);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.lblTitle);
            this.pnlParent.Controls.Add(this.lblSubtitle);
            this.pnlParent.Controls.Add(this.gbxInput);
            this.pnlParent.Controls.Add(this.gbxStatus);
            this.pnlParent.Controls.Add(this.gbxMonitors);

            // TestView
            this.ClientSize = new Size(560, 348);
            this.Controls.Add(this.pnlParent);
            this.Load += new System.EventHandler(this.TestView_Load);
            ((System.ComponentModel.ISupportInitialize)this.dgvMonitors).EndInit();
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
