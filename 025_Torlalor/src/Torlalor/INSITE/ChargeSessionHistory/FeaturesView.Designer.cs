using VSFlex8U;
namespace Torlalor.INSITE.ChargeSessionHistory
{
    partial class FeaturesView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FeaturesView));
      this.btnClear = new System.Windows.Forms.Button();
      this.panelBody = new System.Windows.Forms.Panel();
      this.gboxParams = new System.Windows.Forms.GroupBox();
      this.richTextBox1 = new System.Windows.Forms.RichTextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.gboxLog = new System.Windows.Forms.GroupBox();
      this.flexGridLog = new C1.Win.C1FlexGrid.C1FlexGrid();
      this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
      this.panelBodyTop.SuspendLayout();
      this.gboxTopLeft.SuspendLayout();
      this.panelBody.SuspendLayout();
      this.gboxParams.SuspendLayout();
      this.gboxLog.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.flexGridLog)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
      this.SuspendLayout();
      // 
      // panelHeader
      // 
            this.panelHeader.Size = new System.Drawing.Size(1047, 42);
            // 
            // panelBodyTop
            // 
            this.panelBodyTop.Controls.Add(this.btnClear);
            resources.ApplyResources(this.panelBodyTop, "panelBodyTop");
            this.panelBodyTop.Controls.SetChildIndex(this.btnClear, 0);
            // 
            // gboxTopLeft
            // 
            resources.ApplyResources(this.gboxTopLeft, "gboxTopLeft");
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
      this.btnClear.Name = "btnClear";
      this.btnClear.UseVisualStyleBackColor = true;
      // 
      // panelBody
      // 
      this.panelBody.Controls.Add(this.gboxParams);
      this.panelBody.Controls.Add(this.gboxLog);
      resources.ApplyResources(this.panelBody, "panelBody");
      // 
      // gboxParams
      // 
      resources.ApplyResources(this.gboxParams, "gboxParams");
      this.gboxParams.Controls.Add(this.richTextBox1);
      this.gboxParams.Controls.Add(this.label1);
      this.gboxParams.Name = "gboxParams";
      this.gboxParams.TabStop = false;
      // 
      // richTextBox1
      // 
      resources.ApplyResources(this.richTextBox1, "richTextBox1");
      this.richTextBox1.Name = "richTextBox1";
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // gboxLog
      // 
      resources.ApplyResources(this.gboxLog, "gboxLog");
      this.gboxLog.Controls.Add(this.flexGridLog);
      this.gboxLog.Name = "gboxLog";
      this.gboxLog.TabStop = false;
      // 
      // flexGridLog
      // 
      resources.ApplyResources(this.flexGridLog, "flexGridLog");
      this.flexGridLog.BackColor = System.Drawing.Color.White;
      this.flexGridLog.ColumnInfo = resources.GetString("flexGridLog.ColumnInfo");
      this.flexGridLog.Name = "flexGridLog";
      this.flexGridLog.Rows.DefaultSize = 17;
      this.flexGridLog.Rows.Fixed = 2;
      this.flexGridLog.StyleInfo = resources.GetString("flexGridLog.StyleInfo");
      // 
      // pictureBoxLogo
      // 
      resources.ApplyResources(this.pictureBoxLogo, "pictureBoxLogo");
      this.pictureBoxLogo.BackColor = System.Drawing.SystemColors.ButtonFace;
      this.pictureBoxLogo.Name = "pictureBoxLogo";
      this.pictureBoxLogo.TabStop = false;
      // 
      // FeaturesView
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.panelBody);
      this.Controls.Add(this.pictureBoxLogo);
      this.HelpButton = true;
      this.Name = "FeaturesView";
      this.RightToLeftLayout = true;
      this.panelBodyTop.ResumeLayout(false);
      this.gboxTopLeft.ResumeLayout(false);
      this.panelBody.ResumeLayout(false);
      this.gboxParams.ResumeLayout(false);
      this.gboxParams.PerformLayout();
      this.gboxLog.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.flexGridLog)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
      this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelBody;
        private System.Windows.Forms.GroupBox gboxParams;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox gboxLog;
    private C1.Win.C1FlexGrid.C1FlexGrid flexGridLog;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
    }
}
