using Torlalor.INSITE.VGTHysteresisTest.Helper;

using System.Windows.Forms;
using Torlalor.INSITE.CNL.Events;

namespace Torlalor.INSITE.VGTHysteresisTest
{
    partial class VGTHysteresisTestPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox _grpInstructions;
        private RichTextBox _tb_status;


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
		    // 
			// VGTHysteresisTestPage
			// 
			this.KeyPreview = true;
			this.Size = new System.Drawing.Size(600, 505);

            this.MinimumSize = new System.Drawing.Size(600, 505);
            this.MaximumSize = new System.Drawing.Size(600, 505);
            this.AcceptButton = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.Name = "VGTHysteresisTestPage";
            this.ShowIcon = false;

            this._grpInstructions = new System.Windows.Forms.GroupBox();
            this._tb_status = new System.Windows.Forms.RichTextBox();
            this._grpInstructions.SuspendLayout();
            // 
            // _tb_status
            // 
            this._tb_status.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this._tb_status.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._tb_status.DetectUrls = false;
            this._tb_status.HideSelection = false;
            this._tb_status.Location = new System.Drawing.Point(15, 15);
            this._tb_status.Name = "_tb_status";
            this._tb_status.ReadOnly = true;
            this._tb_status.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this._tb_status.Size = new System.Drawing.Size(549, 125);
            this._tb_status.TabIndex = 0;
            this._tb_status.Text = "Put Instructions or Status here.";
            // 
            // _grpInstructions
            // 
            this._grpInstructions.AutoSize = true;
            this._grpInstructions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._grpInstructions.Controls.Add(this._tb_status);
            this._grpInstructions.Location = new System.Drawing.Point(10, 40);
            this._grpInstructions.Name = "_grpInstructions";
            this._grpInstructions.Padding = new System.Windows.Forms.Padding(15, 10, 15, 10);
            this._grpInstructions.Size = new System.Drawing.Size(579, 160);
            this._grpInstructions.TabIndex = 0;
            this._grpInstructions.TabStop = false;
            this._grpInstructions.Text = "Instructions";
            this.Controls.Add(this._grpInstructions);
            this._grpInstructions.ResumeLayout(false);
        }

        #endregion
    }
}
