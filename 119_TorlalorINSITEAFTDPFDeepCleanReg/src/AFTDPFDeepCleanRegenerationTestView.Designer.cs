namespace Torlalor.INSITE.AFTDPFDeepCleanRegenerationTest
{
    partial class AFTDPFDeepCleanRegenerationTestView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        // Hide the control access, to make sure the controls are accessed through the class methods
        private System.Windows.Forms.RichTextBox RecordTextBox;
        private System.Windows.Forms.GroupBox RecordsGroupBox;
        private System.Windows.Forms.ProgressBar Progress;
        private System.Windows.Forms.Label TitleLabel;
        private System.Windows.Forms.Label SubtitleLabel;

        #endregion

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager oldResources = new System.ComponentModel.ComponentResourceManager(typeof(AFTDPFDeepCleanRegenerationTestView));
            this.RecordsGroupBox = new System.Windows.Forms.GroupBox();
            this.RecordTextBox = new System.Windows.Forms.RichTextBox();
            this.Progress = new System.Windows.Forms.ProgressBar();
            this.TitleLabel = new System.Windows.Forms.Label();
            this.SubtitleLabel = new System.Windows.Forms.Label();
            this.RecordsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // RecordsGroupBox
            // 
            this.RecordsGroupBox.Controls.Add(this.RecordTextBox);
            this.RecordsGroupBox.Controls.Add(this.Progress);
            this.RecordsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RecordsGroupBox.Location = new System.Drawing.Point(0, 0);
            this.RecordsGroupBox.Name = "RecordsGroupBox";
            this.RecordsGroupBox.TabIndex = 1;
            this.RecordsGroupBox.TabStop = false;
            this.RecordsGroupBox.Text = "&Records";
            // 
            // RecordTextBox
            // 
            this.RecordTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.RecordTextBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.RecordTextBox.Location = new System.Drawing.Point(3, 16);
            this.RecordTextBox.Name = "RecordTextBox";
            this.RecordTextBox.ReadOnly = true;
            this.RecordTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.RecordTextBox.Size = new System.Drawing.Size(386, 312);
            this.RecordTextBox.TabIndex = 0;
            this.RecordTextBox.Text = "";
            this.RecordTextBox.WordWrap = false;
            // 
            // Progress
            // 
            this.Progress.Location = new System.Drawing.Point(92, 334);
            this.Progress.Name = "Progress";
            this.Progress.Size = new System.Drawing.Size(200, 22);
            this.Progress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.Progress.TabIndex = 1;
            this.Progress.Value = 100;
            this.Progress.Visible = false;
            // 
            // TitleLabel
            // 
            this.TitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.TitleLabel.Name = "TitleLabel";
            this.TitleLabel.Size = new System.Drawing.Size(392, 22);
            this.TitleLabel.TabIndex = 2;
            // 
            // SubtitleLabel
            // 
            this.SubtitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.SubtitleLabel.Name = "SubtitleLabel";
            this.SubtitleLabel.Size = new System.Drawing.Size(392, 20);
            this.SubtitleLabel.TabIndex = 3;
            // 
            // AFT_DPF_DeepClean_Regeneration_Test_View
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 404);
            this.Controls.Add(this.RecordsGroupBox);
            this.Controls.Add(this.SubtitleLabel);
            this.Controls.Add(this.TitleLabel);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(oldResources.GetObject("$this.Icon")));
            this.Name = "AFT_DPF_DeepClean_Regeneration_Test_View";
            this.Text = "AFT_DPF_DeepClean_Regeneration_Test";
            this.RecordsGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
