using System.Drawing;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.SpecialFeatures;

namespace Torlalor.INSITE.BatteryPackIsolationReset
{
	public partial class FeaturesView
	{
		private System.ComponentModel.IContainer components = null;
		private CustomPanel pnlParent;
		private Label lblTitle;
		private Label lblSubtitle;
		private GroupBox gbxInstructions;
		private RichTextBox rtbInstructions;
		private Button btnShow;
		private Button btnReset;
		private Button btnHelp;
		private GroupBox gbxStatus;
		private RichTextBox rtbStatus;

		/// <summary>
		/// Creates and lays out the page's controls; their texts are set when the page loads.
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
			this.btnReset = new Button();
			this.btnHelp = new Button();
			this.gbxStatus = new GroupBox();
			this.rtbStatus = new RichTextBox();
			this.pnlParent.SuspendLayout();
			this.gbxInstructions.SuspendLayout();
			this.gbxStatus.SuspendLayout();
			this.SuspendLayout();

			// title and subtitle
			this.lblTitle.Location = new Point(8, 8);
			this.lblTitle.Size = new Size(624, 24);
			this.lblTitle.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
			this.lblSubtitle.Location = new Point(8, 36);
			this.lblSubtitle.Size = new Size(624, 40);

			// gbxInstructions
			this.rtbInstructions.Location = new Point(8, 20);
			this.rtbInstructions.Size = new Size(500, 84);
			this.rtbInstructions.ReadOnly = true;
			this.rtbInstructions.BackColor = SystemColors.Window;
			this.btnShow.Location = new Point(516, 20);
			this.btnShow.Size = new Size(100, 28);
			this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
			this.gbxInstructions.Location = new Point(8, 84);
			this.gbxInstructions.Size = new Size(624, 112);
			this.gbxInstructions.Controls.Add(this.rtbInstructions);
			this.gbxInstructions.Controls.Add(this.btnShow);

			// the buttons
			this.btnReset.Location = new Point(8, 204);
			this.btnReset.Size = new Size(100, 28);
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			this.btnHelp.Location = new Point(532, 204);
			this.btnHelp.Size = new Size(100, 28);
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);

			// gbxStatus
			this.rtbStatus.Location = new Point(8, 20);
			this.rtbStatus.Size = new Size(608, 84);
			this.rtbStatus.ReadOnly = true;
			this.rtbStatus.BackColor = SystemColors.Window;
			this.gbxStatus.Location = new Point(8, 244);
			this.gbxStatus.Size = new Size(624, 112);
			this.gbxStatus.Controls.Add(this.rtbStatus);

			// pnlParent
			this.pnlParent.Dock = DockStyle.Fill;
			this.pnlParent.Controls.Add(this.lblTitle);
			this.pnlParent.Controls.Add(this.lblSubtitle);
			this.pnlParent.Controls.Add(this.gbxInstructions);
			this.pnlParent.Controls.Add(this.btnReset);
			this.pnlParent.Controls.Add(this.btnHelp);
			this.pnlParent.Controls.Add(this.gbxStatus);

			// FeaturesView
			this.ClientSize = new Size(640, 364);
			this.Controls.Add(this.pnlParent);
			this.Load += new System.EventHandler(this.FeaturesView_Load);
			this.gbxInstructions.ResumeLayout(false);
			this.gbxStatus.ResumeLayout(false);
			this.pnlParent.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
