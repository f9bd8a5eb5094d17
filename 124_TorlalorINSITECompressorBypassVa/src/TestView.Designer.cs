using System.Drawing;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.CompressorBypassValveOverrideTest
{
    public partial class TestView
    {
        private System.ComponentModel.IContainer components = null;
        private CustomPanel pnlParent;
        private Label lblTitle;
        private Label lblSubtitle;
        private GroupBox gbxStatus;
        private Label lblStatus;
        private ListBox lstMessages;
        private GroupBox gbxInput;
        private Label lblInputParameter;
        private ComboBox cboValvePosition;
        private Label lblValvePositionStatus;
        private Label lblAmbientAirTempName;
        private Label lblAmbientAirTemp;
        private CheckBox chkECMFaultActive;
        private Label lblExportPath;
        private Button btnStart;
        private Button btnStop;
        private Button btnReadMonitor;
        private Button btnSummary;
        private Button btnClearDetail;
        private Button btnClearAll;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the page's controls; the texts of the title, subtitle and group
        /// boxes are set when the page loads.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            pnlParent = new CustomPanel();
            lblTitle = new Label();
            lblSubtitle = new Label();
            gbxStatus = new GroupBox();
            lblStatus = new Label();
            lstMessages = new ListBox();
            gbxInput = new GroupBox();
            lblInputParameter = new Label();
            cboValvePosition = new ComboBox();
            lblValvePositionStatus = new Label();
            lblAmbientAirTempName = new Label();
            lblAmbientAirTemp = new Label();
            chkECMFaultActive = new CheckBox();
            lblExportPath = new Label();
            btnStart = new Button();
            btnStop = new Button();
            btnReadMonitor = new Button();
            btnSummary = new Button();
            btnClearDetail = new Button();
            btnClearAll = new Button();
            pnlParent.SuspendLayout();
            gbxStatus.SuspendLayout();
            gbxInput.SuspendLayout();
            SuspendLayout();

            // title and subtitle
            lblTitle.Name = "lblTitle";
            lblTitle.Location = new Point(8, 8);
            lblTitle.Size = new Size(624, 24);
            lblTitle.Font = new Font(Font.FontFamily, 12F, FontStyle.Bold);
            lblSubtitle.Name = "lblSubtitle";
            lblSubtitle.Location = new Point(8, 36);
            lblSubtitle.Size = new Size(624, 32);

            // gbxStatus: the last message and the list of the messages
            lblStatus.Name = "lblStatus";
            lblStatus.Location = new Point(8, 20);
            lblStatus.Size = new Size(608, 20);
            lstMessages.Name = "lstMessages";
            lstMessages.Location = new Point(8, 44);
            lstMessages.Size = new Size(608, 82);
            gbxStatus.Name = "gbxStatus";
            gbxStatus.Location = new Point(8, 72);
            gbxStatus.Size = new Size(624, 134);
            gbxStatus.Controls.Add(lblStatus);
            gbxStatus.Controls.Add(lstMessages);

            // gbxInput: the requested valve position and its status, the ambient air temperature
            // and the ECM-fault indicator
            lblInputParameter.Name = "lblInputParameter";
            lblInputParameter.Location = new Point(8, 24);
            lblInputParameter.Size = new Size(200, 20);
            cboValvePosition.Name = "cboValvePosition";
            cboValvePosition.DropDownStyle = ComboBoxStyle.DropDownList;
            cboValvePosition.Enabled = false;
            cboValvePosition.Location = new Point(216, 20);
            cboValvePosition.Size = new Size(160, 21);
            cboValvePosition.SelectedIndexChanged += new System.EventHandler(cboValvePosition_SelectedIndexChanged);
            lblValvePositionStatus.Name = "lblValvePositionStatus";
            lblValvePositionStatus.Location = new Point(384, 24);
            lblValvePositionStatus.Size = new Size(232, 20);
            lblAmbientAirTempName.Name = "lblAmbientAirTempName";
            lblAmbientAirTempName.Text = "Ambient Air Temperature";
            lblAmbientAirTempName.Location = new Point(8, 52);
            lblAmbientAirTempName.Size = new Size(200, 20);
            lblAmbientAirTemp.Name = "lblAmbientAirTemp";
            lblAmbientAirTemp.Location = new Point(216, 52);
            lblAmbientAirTemp.Size = new Size(160, 20);
            chkECMFaultActive.Name = "chkECMFaultActive";
            chkECMFaultActive.Text = "ECM Fault Active";
            chkECMFaultActive.AutoCheck = false;
            chkECMFaultActive.Location = new Point(384, 50);
            chkECMFaultActive.Size = new Size(232, 22);
            gbxInput.Name = "gbxInput";
            gbxInput.Location = new Point(8, 212);
            gbxInput.Size = new Size(624, 82);
            gbxInput.Controls.Add(lblInputParameter);
            gbxInput.Controls.Add(cboValvePosition);
            gbxInput.Controls.Add(lblValvePositionStatus);
            gbxInput.Controls.Add(lblAmbientAirTempName);
            gbxInput.Controls.Add(lblAmbientAirTemp);
            gbxInput.Controls.Add(chkECMFaultActive);

            // the export folder and the buttons
            lblExportPath.Name = "lblExportPath";
            lblExportPath.Location = new Point(8, 300);
            lblExportPath.Size = new Size(624, 20);
            btnStart.Name = "btnStart";
            btnStart.Text = "Start Override";
            btnStart.Enabled = false;
            btnStart.Location = new Point(8, 326);
            btnStart.Size = new Size(100, 26);
            btnStart.Click += new System.EventHandler(btnStart_Click);
            btnStop.Name = "btnStop";
            btnStop.Text = "Stop Override";
            btnStop.Enabled = false;
            btnStop.Location = new Point(112, 326);
            btnStop.Size = new Size(100, 26);
            btnStop.Click += new System.EventHandler(btnStop_Click);
            btnReadMonitor.Name = "btnReadMonitor";
            btnReadMonitor.Text = "Read Monitor";
            btnReadMonitor.Location = new Point(216, 326);
            btnReadMonitor.Size = new Size(100, 26);
            btnReadMonitor.Click += new System.EventHandler(btnReadMonitor_Click);
            btnSummary.Name = "btnSummary";
            btnSummary.Text = "Write Summary";
            btnSummary.Location = new Point(320, 326);
            btnSummary.Size = new Size(100, 26);
            btnSummary.Click += new System.EventHandler(btnSummary_Click);
            btnClearDetail.Name = "btnClearDetail";
            btnClearDetail.Text = "Clear Detailed Data";
            btnClearDetail.Location = new Point(424, 326);
            btnClearDetail.Size = new Size(104, 26);
            btnClearDetail.Click += new System.EventHandler(btnClearDetail_Click);
            btnClearAll.Name = "btnClearAll";
            btnClearAll.Text = "Clear All Data";
            btnClearAll.Location = new Point(532, 326);
            btnClearAll.Size = new Size(100, 26);
            btnClearAll.Click += new System.EventHandler(btnClearAll_Click);

            // pnlParent
            pnlParent.Dock = DockStyle.Fill;
            pnlParent.Controls.Add(lblTitle);
            pnlParent.Controls.Add(lblSubtitle);
            pnlParent.Controls.Add(gbxStatus);
            pnlParent.Controls.Add(gbxInput);
            pnlParent.Controls.Add(lblExportPath);
            pnlParent.Controls.Add(btnStart);
            pnlParent.Controls.Add(btnStop);
            pnlParent.Controls.Add(btnReadMonitor);
            pnlParent.Controls.Add(btnSummary);
            pnlParent.Controls.Add(btnClearDetail);
            pnlParent.Controls.Add(btnClearAll);

            // TestView
            ClientSize = new Size(640, 360);
            Controls.Add(pnlParent);
            Load += new System.EventHandler(TestView_Load);
            Shown += new System.EventHandler(TestView_Shown);
            gbxInput.ResumeLayout(false);
            gbxStatus.ResumeLayout(false);
            pnlParent.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
