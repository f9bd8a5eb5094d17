namespace Torlalor.UpdateManager.PushApp
{
    partial class NotificationForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificationForm));
            this.m_TitleLabel = new System.Windows.Forms.Label();
            this.m_DescriptionRichTextBox = new System.Windows.Forms.RichTextBox();
            this.m_BottomLeftLabel = new System.Windows.Forms.Label();
            this.m_BottomRightLabel = new System.Windows.Forms.Label();
            this.yesBtn = new System.Windows.Forms.Button();
            this.noBtn = new System.Windows.Forms.Button();
            this.m_FiletNameTagLabel = new System.Windows.Forms.Label();
            this.m_FiletNameLabel = new System.Windows.Forms.Label();
            this.okBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_TitleLabel
            // 
            this.m_TitleLabel.AutoSize = true;
            this.m_TitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.m_TitleLabel.Location = new System.Drawing.Point(17, 16);
            this.m_TitleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_TitleLabel.MaximumSize = new System.Drawing.Size(441, 0);
            this.m_TitleLabel.Name = "m_TitleLabel";
            this.m_TitleLabel.Size = new System.Drawing.Size(415, 40);
            this.m_TitleLabel.TabIndex = 0;
            this.m_TitleLabel.Text = "The software update is available, Do you want to install this update now ?\r\n [Use" +
    " Insite before which date you want to force \"Must Install\"]";
            // 
            // m_DescriptionRichTextBox
            // 
            this.m_DescriptionRichTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.m_DescriptionRichTextBox.Location = new System.Drawing.Point(16, 91);
            this.m_DescriptionRichTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.m_DescriptionRichTextBox.Name = "m_DescriptionRichTextBox";
            this.m_DescriptionRichTextBox.ReadOnly = true;
            this.m_DescriptionRichTextBox.Size = new System.Drawing.Size(441, 285);
            this.m_DescriptionRichTextBox.TabIndex = 1;
            this.m_DescriptionRichTextBox.Text = "Updates";
            this.m_DescriptionRichTextBox.WordWrap = false;
            // 
            // m_BottomLeftLabel
            // 
            this.m_BottomLeftLabel.AutoSize = true;
            this.m_BottomLeftLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.m_BottomLeftLabel.Location = new System.Drawing.Point(17, 394);
            this.m_BottomLeftLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_BottomLeftLabel.MaximumSize = new System.Drawing.Size(441, 0);
            this.m_BottomLeftLabel.Name = "m_BottomLeftLabel";
            this.m_BottomLeftLabel.Size = new System.Drawing.Size(408, 40);
            this.m_BottomLeftLabel.TabIndex = 2;
            this.m_BottomLeftLabel.Text = "You only have X more chances. Then the update must be installed after this date:";
            // 
            // m_BottomRightLabel
            // 
            this.m_BottomRightLabel.AutoSize = true;
            this.m_BottomRightLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.m_BottomRightLabel.Location = new System.Drawing.Point(141, 457);
            this.m_BottomRightLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_BottomRightLabel.Name = "m_BottomRightLabel";
            this.m_BottomRightLabel.Size = new System.Drawing.Size(176, 20);
            this.m_BottomRightLabel.TabIndex = 3;
            this.m_BottomRightLabel.Text = "Install the update now?";
            // 
            // yesBtn
            // 
            this.yesBtn.AutoSize = true;
            this.yesBtn.Location = new System.Drawing.Point(113, 494);
            this.yesBtn.Margin = new System.Windows.Forms.Padding(4);
            this.yesBtn.Name = "yesBtn";
            this.yesBtn.Size = new System.Drawing.Size(100, 28);
            this.yesBtn.TabIndex = 4;
            this.yesBtn.Text = "Yes";
            this.yesBtn.UseVisualStyleBackColor = true;
            this.yesBtn.Click += new System.EventHandler(this.yesBtn_Click);
            // 
            // noBtn
            // 
            this.noBtn.AutoSize = true;
            this.noBtn.Location = new System.Drawing.Point(263, 494);
            this.noBtn.Margin = new System.Windows.Forms.Padding(4);
            this.noBtn.Name = "noBtn";
            this.noBtn.Size = new System.Drawing.Size(100, 28);
            this.noBtn.TabIndex = 5;
            this.noBtn.Text = "No";
            this.noBtn.UseVisualStyleBackColor = true;
            this.noBtn.Click += new System.EventHandler(this.noBtn_Click);
            // 
            // m_FiletNameTagLabel
            // 
            this.m_FiletNameTagLabel.AutoSize = true;
            this.m_FiletNameTagLabel.Location = new System.Drawing.Point(17, 69);
            this.m_FiletNameTagLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_FiletNameTagLabel.Name = "m_FiletNameTagLabel";
            this.m_FiletNameTagLabel.Size = new System.Drawing.Size(49, 17);
            this.m_FiletNameTagLabel.TabIndex = 6;
            this.m_FiletNameTagLabel.Text = "Name:";
            // 
            // m_FiletNameLabel
            // 
            this.m_FiletNameLabel.AutoSize = true;
            this.m_FiletNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_FiletNameLabel.Location = new System.Drawing.Point(88, 69);
            this.m_FiletNameLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_FiletNameLabel.Name = "m_FiletNameLabel";
            this.m_FiletNameLabel.Size = new System.Drawing.Size(198, 17);
            this.m_FiletNameLabel.TabIndex = 8;
            this.m_FiletNameLabel.Text = "Number of postpone left is";
            // 
            // okBtn
            // 
            this.okBtn.AutoSize = true;
            this.okBtn.Location = new System.Drawing.Point(188, 494);
            this.okBtn.Margin = new System.Windows.Forms.Padding(4);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(100, 28);
            this.okBtn.TabIndex = 9;
            this.okBtn.Text = "OK";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // NotificationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(475, 556);
            this.ControlBox = false;
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.m_FiletNameLabel);
            this.Controls.Add(this.m_FiletNameTagLabel);
            this.Controls.Add(this.noBtn);
            this.Controls.Add(this.yesBtn);
            this.Controls.Add(this.m_BottomRightLabel);
            this.Controls.Add(this.m_BottomLeftLabel);
            this.Controls.Add(this.m_DescriptionRichTextBox);
            this.Controls.Add(this.m_TitleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NotificationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Torlalor OnCue";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NotificationForm_FormClosing);
            this.Load += new System.EventHandler(this.NotificationForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label m_TitleLabel;
        private System.Windows.Forms.RichTextBox m_DescriptionRichTextBox;
        private System.Windows.Forms.Label m_BottomLeftLabel;
        private System.Windows.Forms.Label m_BottomRightLabel;
        private System.Windows.Forms.Button yesBtn;
        private System.Windows.Forms.Button noBtn;
        private System.Windows.Forms.Label m_FiletNameTagLabel;
        private System.Windows.Forms.Label m_FiletNameLabel;

        private System.Windows.Forms.Button okBtn;
    }
}
