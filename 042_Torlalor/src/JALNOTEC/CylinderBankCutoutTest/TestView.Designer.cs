namespace Torlalor.JALNOTEC.CylinderBankCutoutTest
{
    using System.Drawing;
    using System.Windows.Forms;
    using C1.Win.C1FlexGrid;

    public partial class TestView
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private Label lblSubtitle;
        private GroupBox gbxStatus;
        private RichTextBox rtbMessage;
        private Label lblTestStatus;
        private Label lblPassMark;
        private GroupBox gbxSetup;
        private Label lblQuestion;
        private ComboBox cboQuestion;
        private Label lblCaution;
        private CheckBox chkPreTestCaution;
        private GroupBox gbxCutout;
        private RadioButton rbBank1;
        private RadioButton rbBank2;
        private CheckBox chkDeactivateConfirmation;
        private Button btnDeactivate;
        private Label lblDeactivateResult;
        private Button btnMaskOverride;
        private Label lblMaskOverrideResult;
        private GroupBox gbxMonitors;
        private C1FlexGrid grid;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the page's controls; their texts come from the presenter's view
        /// start (InitView).
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.gbxStatus = new GroupBox();
            this.rtbMessage = new RichTextBox();
            this.lblTestStatus = new Label();
            this.lblPassMark = new Label();
            this.gbxSetup = new GroupBox();
            this.lblQuestion = new Label();
            this.cboQuestion = new ComboBox();
            this.lblCaution = new Label();
            this.chkPreTestCaution = new CheckBox();
            this.gbxCutout = new GroupBox();
            this.rbBank1 = new RadioButton();
            this.rbBank2 = new RadioButton();
            this.chkDeactivateConfirmation = new CheckBox();
            this.btnDeactivate = new Button();
            this.lblDeactivateResult = new Label();
            this.btnMaskOverride = new Button();
            this.lblMaskOverrideResult = new Label();
            this.gbxMonitors = new GroupBox();
            this.grid = new C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)this.grid).BeginInit();
            this.gbxStatus.SuspendLayout();
            this.gbxSetup.SuspendLayout();
            this.gbxCutout.SuspendLayout();
            this.gbxMonitors.SuspendLayout();
            this.SuspendLayout();

            // lblTitle, lblSubtitle
            this.lblTitle.Location = new Point(8, 8);
            this.lblTitle.Size = new Size(624, 20);
            this.lblTitle.Font = new Font(this.Font, FontStyle.Bold);
            this.lblSubtitle.Location = new Point(8, 32);
            this.lblSubtitle.Size = new Size(624, 32);

            // gbxStatus: the message, the ECM's cutout status and the pass mark
            this.rtbMessage.Name = "rtbMessage";
            this.rtbMessage.Location = new Point(8, 20);
            this.rtbMessage.Size = new Size(608, 44);
            this.rtbMessage.ReadOnly = true;
            this.rtbMessage.BackColor = SystemColors.Window;
            this.lblTestStatus.Name = "lblTestStatus";
            this.lblTestStatus.Location = new Point(8, 70);
            this.lblTestStatus.Size = new Size(400, 20);
            this.lblPassMark.Name = "lblPassMark";
            this.lblPassMark.Location = new Point(416, 70);
            this.lblPassMark.Size = new Size(200, 20);
            this.lblPassMark.Font = new Font(this.Font, FontStyle.Bold);
            this.gbxStatus.Location = new Point(8, 68);
            this.gbxStatus.Size = new Size(624, 96);
            this.gbxStatus.Controls.Add(this.rtbMessage);
            this.gbxStatus.Controls.Add(this.lblTestStatus);
            this.gbxStatus.Controls.Add(this.lblPassMark);

            // gbxSetup: the question and the cautions, answered before the start
            this.lblQuestion.Location = new Point(8, 22);
            this.lblQuestion.Size = new Size(200, 20);
            this.cboQuestion.Name = "cboQuestion";
            this.cboQuestion.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboQuestion.Location = new Point(216, 20);
            this.cboQuestion.Size = new Size(400, 21);
            this.lblCaution.Location = new Point(8, 48);
            this.lblCaution.Size = new Size(608, 32);
            this.chkPreTestCaution.Location = new Point(8, 82);
            this.chkPreTestCaution.Size = new Size(608, 20);
            this.gbxSetup.Location = new Point(8, 168);
            this.gbxSetup.Size = new Size(624, 108);
            this.gbxSetup.Controls.Add(this.lblQuestion);
            this.gbxSetup.Controls.Add(this.cboQuestion);
            this.gbxSetup.Controls.Add(this.lblCaution);
            this.gbxSetup.Controls.Add(this.chkPreTestCaution);

            // gbxCutout: the bank, then each sub-test with its result
            this.rbBank1.Location = new Point(8, 20);
            this.rbBank1.Size = new Size(200, 20);
            this.rbBank1.Click += new System.EventHandler(this.OnBankClick);
            this.rbBank2.Location = new Point(216, 20);
            this.rbBank2.Size = new Size(200, 20);
            this.rbBank2.Click += new System.EventHandler(this.OnBankClick);
            this.chkDeactivateConfirmation.Location = new Point(8, 46);
            this.chkDeactivateConfirmation.Size = new Size(608, 20);
            this.btnDeactivate.Location = new Point(8, 70);
            this.btnDeactivate.Size = new Size(136, 24);
            this.btnDeactivate.Click += new System.EventHandler(this.OnDeactivateButtonClick);
            this.lblDeactivateResult.Name = "lblDeactivateResult";
            this.lblDeactivateResult.Location = new Point(152, 74);
            this.lblDeactivateResult.Size = new Size(464, 20);
            this.btnMaskOverride.Location = new Point(8, 100);
            this.btnMaskOverride.Size = new Size(136, 24);
            this.btnMaskOverride.Click += new System.EventHandler(this.OnMaskOverrideButtonClick);
            this.lblMaskOverrideResult.Name = "lblMaskOverrideResult";
            this.lblMaskOverrideResult.Location = new Point(152, 104);
            this.lblMaskOverrideResult.Size = new Size(464, 20);
            this.gbxCutout.Location = new Point(8, 280);
            this.gbxCutout.Size = new Size(624, 132);
            this.gbxCutout.Controls.Add(this.rbBank1);
            this.gbxCutout.Controls.Add(this.rbBank2);
            this.gbxCutout.Controls.Add(this.chkDeactivateConfirmation);
            this.gbxCutout.Controls.Add(this.btnDeactivate);
            this.gbxCutout.Controls.Add(this.lblDeactivateResult);
            this.gbxCutout.Controls.Add(this.btnMaskOverride);
            this.gbxCutout.Controls.Add(this.lblMaskOverrideResult);

            // gbxMonitors: the monitor grid (name, value, units) under its header row
            this.grid.Name = "grid";
            this.grid.Location = new Point(8, 20);
            this.grid.Size = new Size(608, 52);
            this.grid.Rows.Fixed = 1;
            this.grid.Rows.Count = 1 + TestConstants.MonitorGridRowNumber;
            this.grid.Cols.Fixed = 0;
            this.grid.Cols.Count = 3;
            this.grid.Cols[TestConstants.NameColumnIndex].Width = 300;
            this.grid.Cols[TestConstants.ValueColumnIndex].Width = 200;
            this.grid.Cols[TestConstants.UnitsColumnIndex].Width = 100;
            this.grid.AllowEditing = false;
            this.gbxMonitors.Location = new Point(8, 416);
            this.gbxMonitors.Size = new Size(624, 80);
            this.gbxMonitors.Controls.Add(this.grid);

            // TestView
            this.ClientSize = new Size(640, 504);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblSubtitle);
            this.Controls.Add(this.gbxStatus);
            this.Controls.Add(this.gbxSetup);
            this.Controls.Add(this.gbxCutout);
            this.Controls.Add(this.gbxMonitors);
            ((System.ComponentModel.ISupportInitialize)this.grid).EndInit();
            this.gbxMonitors.ResumeLayout(false);
            this.gbxCutout.ResumeLayout(false);
            this.gbxSetup.ResumeLayout(false);
            this.gbxStatus.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
