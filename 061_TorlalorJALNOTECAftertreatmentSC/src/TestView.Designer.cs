using System.Drawing;
using System.Windows.Forms;

namespace Torlalor.JALNOTEC.AftertreatmentSCRAirSupplyValveClickTestRightBank
{
    public partial class TestView
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private Label lblSubtitle;
        private GroupBox gbxInput;
        private Label lblInputParameter;
        private DateTimePicker dtpClickTime;
        private Button btnStart;
        private Button btnStop;
        private GroupBox gbxStatus;
        private RichTextBox rtbStatus;
        private GroupBox gbxMonitors;
        private C1.Win.C1FlexGrid.C1FlexGrid gridMonitors;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeToolTip();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the page's controls; their texts come from the presenter.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.gbxInput = new GroupBox();
            this.lblInputParameter = new Label();
            this.dtpClickTime = new DateTimePicker();
            this.btnStart = new Button();
            this.btnStop = new Button();
            this.gbxStatus = new GroupBox();
            this.rtbStatus = new RichTextBox();
            this.gbxMonitors = new GroupBox();
            this.gridMonitors = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).BeginInit();
            this.gbxInput.SuspendLayout();
            this.gbxStatus.SuspendLayout();
            this.gbxMonitors.SuspendLayout();
            this.SuspendLayout();

            // lblTitle, lblSubtitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(624, 20);
            this.lblTitle.Font = new Font(this.Font, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 30);
            this.lblSubtitle.Size = new Size(624, 20);

            // gbxInput: the click time (minutes and seconds), Start and Stop
            this.lblInputParameter.Location = new Point(8, 24);
            this.lblInputParameter.Size = new Size(300, 20);
            this.dtpClickTime.Location = new Point(316, 20);
            this.dtpClickTime.Size = new Size(80, 24);
            this.dtpClickTime.Format = DateTimePickerFormat.Custom;
            this.dtpClickTime.CustomFormat = "mm:ss";
            this.dtpClickTime.ShowUpDown = true;
            this.dtpClickTime.ValueChanged += new System.EventHandler(this.OnClickTimeValueChanged);
            this.btnStart.Location = new Point(420, 20);
            this.btnStart.Size = new Size(90, 24);
            this.btnStart.Text = "Start";
            this.btnStart.Click += new System.EventHandler(this.OnStartButtonClick);
            this.btnStop.Location = new Point(520, 20);
            this.btnStop.Size = new Size(90, 24);
            this.btnStop.Text = "Stop";
            this.btnStop.Enabled = false;
            this.btnStop.Click += new System.EventHandler(this.OnStopButtonClick);
            this.gbxInput.Location = new Point(8, 56);
            this.gbxInput.Size = new Size(624, 56);
            this.gbxInput.Controls.Add(this.lblInputParameter);
            this.gbxInput.Controls.Add(this.dtpClickTime);
            this.gbxInput.Controls.Add(this.btnStart);
            this.gbxInput.Controls.Add(this.btnStop);

            // gbxStatus
            this.rtbStatus.Location = new Point(8, 20);
            this.rtbStatus.Size = new Size(608, 48);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.gbxStatus.Location = new Point(8, 118);
            this.gbxStatus.Size = new Size(624, 76);
            this.gbxStatus.Controls.Add(this.rtbStatus);

            // gbxMonitors: the monitor grid (name, value, unit)
            this.gridMonitors.Location = new Point(8, 20);
            this.gridMonitors.Size = new Size(608, 120);
            this.gridMonitors.Rows.Count = 1;
            this.gridMonitors.Cols.Count = 3;
            this.gridMonitors.Cols[TestConstants.NameColumnIndex].Width = 300;
            this.gridMonitors.Cols[TestConstants.ValueColumnIndex].Width = 200;
            this.gridMonitors.Cols[TestConstants.UnitsColumnIndex].Width = 100;
            this.gridMonitors.AllowEditing = false;
            this.gbxMonitors.Location = new Point(8, 200);
            this.gbxMonitors.Size = new Size(624, 148);
            this.gbxMonitors.Controls.Add(this.gridMonitors);

            // TestView
            this.ClientSize = new Size(640, 356);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblSubtitle);
            this.Controls.Add(this.gbxInput);
            this.Controls.Add(this.gbxStatus);
            this.Controls.Add(this.gbxMonitors);
            this.gbxInput.ResumeLayout(false);
            this.gbxStatus.ResumeLayout(false);
            this.gbxMonitors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.gridMonitors).EndInit();
            this.ResumeLayout(false);
        }
    }
}
