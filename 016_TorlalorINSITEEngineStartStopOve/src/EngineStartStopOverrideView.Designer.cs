using System.Drawing;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.EngineStartStopOverride
{
    public partial class EngineStartStopOverrideView
    {
        /// <summary>
        /// Creates and lays out the page's controls; their texts are set in Init.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlParent = new CustomPanel();
            this.gbxInstructions = new GroupBox();
            this.rtbInstructionOEM = new RichTextBox();
            this.rtbInstructionDataLink = new RichTextBox();
            this.btnShowInstructions = new Button();
            this.gbxEngineStartStopOverrideState = new GroupBox();
            this.gridInfomation = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnShowadditionalInfo = new Button();
            this.lblEngineRunningTimeRemaining = new Label();
            this.gbxCommandStatus = new GroupBox();
            this.picStatus = new PictureBox();
            this.rtbStatus = new RichTextBox();
            this.gbxButtons = new GroupBox();
            this.btnStart = new Button();
            this.btnStop = new Button();
            ((System.ComponentModel.ISupportInitialize)this.gridInfomation).BeginInit();
            this.pnlParent.SuspendLayout();
            this.SuspendLayout();

            // gbxInstructions
            this.rtbInstructionOEM.Location = new Point(8, 20);
            this.rtbInstructionOEM.Size = new Size(608, 56);
            this.rtbInstructionOEM.ReadOnly = true;
            this.rtbInstructionOEM.BackColor = SystemColors.Window;
            this.rtbInstructionDataLink.Location = new Point(8, 80);
            this.rtbInstructionDataLink.Size = new Size(608, 36);
            this.rtbInstructionDataLink.ReadOnly = true;
            this.rtbInstructionDataLink.BackColor = SystemColors.Window;
            this.btnShowInstructions.Location = new Point(8, 120);
            this.btnShowInstructions.Size = new Size(140, 24);
            this.btnShowInstructions.Click += new System.EventHandler(this.OnShowInstButtonActivated_Event);
            this.gbxInstructions.Location = new Point(8, 8);
            this.gbxInstructions.Size = new Size(624, 152);
            this.gbxInstructions.Controls.Add(this.rtbInstructionOEM);
            this.gbxInstructions.Controls.Add(this.rtbInstructionDataLink);
            this.gbxInstructions.Controls.Add(this.btnShowInstructions);

            // gbxEngineStartStopOverrideState: the monitor grid (name, value, unit)
            this.gridInfomation.Location = new Point(8, 20);
            this.gridInfomation.Size = new Size(608, 120);
            this.gridInfomation.Rows.Count = 3;
            this.gridInfomation.Cols.Count = 3;
            this.gridInfomation.Cols[EngineStartStopOverrideConstants.ColumnIndexZero].Width = 300;
            this.gridInfomation.Cols[EngineStartStopOverrideConstants.ColumnIndexOne].Width = 200;
            this.gridInfomation.Cols[EngineStartStopOverrideConstants.ColumnIndexTwo].Width = 100;
            this.gridInfomation.AllowEditing = false;
            this.btnShowadditionalInfo.Location = new Point(8, 146);
            this.btnShowadditionalInfo.Size = new Size(140, 24);
            this.btnShowadditionalInfo.Click += new System.EventHandler(this.OnShowAdditionalInfoButtonActivated_Event);
            this.lblEngineRunningTimeRemaining.Location = new Point(156, 150);
            this.lblEngineRunningTimeRemaining.Size = new Size(460, 20);
            this.gbxEngineStartStopOverrideState.Location = new Point(8, 166);
            this.gbxEngineStartStopOverrideState.Size = new Size(624, 178);
            this.gbxEngineStartStopOverrideState.Controls.Add(this.gridInfomation);
            this.gbxEngineStartStopOverrideState.Controls.Add(this.btnShowadditionalInfo);
            this.gbxEngineStartStopOverrideState.Controls.Add(this.lblEngineRunningTimeRemaining);

            // gbxCommandStatus
            this.picStatus.Location = new Point(8, 24);
            this.picStatus.Size = new Size(32, 32);
            this.picStatus.Image = SystemIcons.Information.ToBitmap();
            this.picStatus.Visible = false;
            this.rtbStatus.Location = new Point(48, 20);
            this.rtbStatus.Size = new Size(568, 68);
            this.rtbStatus.ReadOnly = true;
            this.rtbStatus.BackColor = SystemColors.Window;
            this.gbxCommandStatus.Location = new Point(8, 350);
            this.gbxCommandStatus.Size = new Size(624, 98);
            this.gbxCommandStatus.Controls.Add(this.picStatus);
            this.gbxCommandStatus.Controls.Add(this.rtbStatus);

            // gbxButtons: Stop is enabled once a request runs
            this.btnStart.Location = new Point(8, 20);
            this.btnStart.Size = new Size(100, 28);
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            this.btnStop.Location = new Point(116, 20);
            this.btnStop.Size = new Size(100, 28);
            this.btnStop.Enabled = false;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            this.gbxButtons.Location = new Point(8, 454);
            this.gbxButtons.Size = new Size(624, 58);
            this.gbxButtons.Controls.Add(this.btnStart);
            this.gbxButtons.Controls.Add(this.btnStop);

            // pnlParent
            this.pnlParent.Dock = DockStyle.Fill;
            this.pnlParent.Controls.Add(this.gbxInstructions);
            this.pnlParent.Controls.Add(this.gbxEngineStartStopOverrideState);
            this.pnlParent.Controls.Add(this.gbxCommandStatus);
            this.pnlParent.Controls.Add(this.gbxButtons);

            // EngineStartStopOverrideView
            this.ClientSize = new Size(640, 520);
            this.Controls.Add(this.pnlParent);
            this.Load += new System.EventHandler(this.EngineStartStopOverrideView_Load);
            ((System.ComponentModel.ISupportInitialize)this.gridInfomation).EndInit();
            this.pnlParent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
