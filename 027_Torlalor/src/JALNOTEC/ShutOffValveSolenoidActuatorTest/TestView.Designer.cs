using System.Drawing;
using System.Windows.Forms;

namespace Torlalor.JALNOTEC.ShutOffValveSolenoidActuatorTest
{
    public partial class TestView
    {
        private System.ComponentModel.IContainer components = null;

        private Label lblTitle;
        private Label lblMode;
        private ComboBox cboMode;
        private Button btnStartTest;
        private Button btnStopTest;
        private ListView lvMonitors;
        private Label lblAlert;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the page's controls. Start Test is enabled once a mode is chosen
        /// and the ECM enables the test.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblTitle = new Label();
            this.lblMode = new Label();
            this.cboMode = new ComboBox();
            this.btnStartTest = new Button();
            this.btnStopTest = new Button();
            this.lvMonitors = new ListView();
            this.lblAlert = new Label();
            this.SuspendLayout();

            // lblTitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(544, 24);
            this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblTitle.Text = "Shut-Off Valve Solenoid Actuator Test";

            // lblMode, cboMode: none, manual override, purge verification (the presenter's modes 0-2)
            this.lblMode.Location = new Point(8, 44);
            this.lblMode.Size = new Size(96, 21);
            this.lblMode.Text = "Test Mode";
            this.cboMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboMode.Location = new Point(108, 40);
            this.cboMode.Size = new Size(200, 21);
            this.cboMode.Items.AddRange(new object[] { "Select a test mode", "Manual override", "Purge verification" });
            this.cboMode.SelectedIndexChanged += new System.EventHandler(this.cboMode_SelectedIndexChanged);

            // btnStartTest, btnStopTest
            this.btnStartTest.Location = new Point(320, 39);
            this.btnStartTest.Size = new Size(110, 24);
            this.btnStartTest.Text = "Start Test";
            this.btnStartTest.Enabled = false;
            this.btnStartTest.Click += new System.EventHandler(this.btnStartTest_Click);
            this.btnStopTest.Location = new Point(440, 39);
            this.btnStopTest.Size = new Size(110, 24);
            this.btnStopTest.Text = "Stop Test";
            this.btnStopTest.Click += new System.EventHandler(this.btnStopTest_Click);

            // lvMonitors: a row a monitor parameter
            this.lvMonitors.Location = new Point(8, 76);
            this.lvMonitors.Size = new Size(544, 112);
            this.lvMonitors.View = View.Details;
            this.lvMonitors.FullRowSelect = true;
            this.lvMonitors.Columns.Add("Parameter", 300);
            this.lvMonitors.Columns.Add("Value", 220);

            // lblAlert
            this.lblAlert.Location = new Point(8, 196);
            this.lblAlert.Size = new Size(544, 24);

            // TestView
            this.ClientSize = new Size(560, 228);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblMode);
            this.Controls.Add(this.cboMode);
            this.Controls.Add(this.btnStartTest);
            this.Controls.Add(this.btnStopTest);
            this.Controls.Add(this.lvMonitors);
            this.Controls.Add(this.lblAlert);
            this.Load += new System.EventHandler(this.TestView_Load);
            this.ResumeLayout(false);
        }
    }
}
