namespace Torlalor.INSITE.DEFPumpFilterLifeMonitor
{
    partial class FeaturesView
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bodyPanel = new System.Windows.Forms.Panel();
            this.DescriptionGrpBx = new System.Windows.Forms.GroupBox();
            this.instructionsTextBox = new System.Windows.Forms.RichTextBox();
            this.instructionsLabel = new System.Windows.Forms.Label();
            this.readMoreButton = new System.Windows.Forms.Button();
            this.monitorGridBox = new System.Windows.Forms.GroupBox();
            this.monitorGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.logGridBox = new System.Windows.Forms.GroupBox();
            this.logGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.logResetButton = new System.Windows.Forms.Button();
            this.connectorGroupBox = new System.Windows.Forms.GroupBox();
            this.connectorPictureBox = new System.Windows.Forms.PictureBox();
            this.connectorTextBox = new System.Windows.Forms.RichTextBox();
            this.showConnectorButton = new System.Windows.Forms.Button();
            this.statusGroupBox = new System.Windows.Forms.GroupBox();
            this.statusArea = new System.Windows.Forms.RichTextBox();
            this.bodyPanel.SuspendLayout();
            this.DescriptionGrpBx.SuspendLayout();
            this.monitorGridBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.monitorGrid)).BeginInit();
            this.logGridBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logGrid)).BeginInit();
            this.connectorGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.connectorPictureBox)).BeginInit();
            this.statusGroupBox.SuspendLayout();
            this.SuspendLayout();
            //
            // bodyPanel
            //
            this.bodyPanel.AutoScroll = true;
            this.bodyPanel.BackColor = System.Drawing.SystemColors.Window;
            this.bodyPanel.Controls.Add(this.DescriptionGrpBx);
            this.bodyPanel.Controls.Add(this.monitorGridBox);
            this.bodyPanel.Controls.Add(this.logGridBox);
            this.bodyPanel.Controls.Add(this.connectorGroupBox);
            this.bodyPanel.Controls.Add(this.statusGroupBox);
            this.bodyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bodyPanel.Location = new System.Drawing.Point(0, 0);
            this.bodyPanel.Name = "bodyPanel";
            this.bodyPanel.Size = new System.Drawing.Size(640, 620);
            this.bodyPanel.TabIndex = 0;
            //
            // DescriptionGrpBx
            //
            this.DescriptionGrpBx.Controls.Add(this.instructionsTextBox);
            this.DescriptionGrpBx.Controls.Add(this.instructionsLabel);
            this.DescriptionGrpBx.Controls.Add(this.readMoreButton);
            this.DescriptionGrpBx.Location = new System.Drawing.Point(10, 10);
            this.DescriptionGrpBx.Name = "DescriptionGrpBx";
            this.DescriptionGrpBx.Size = new System.Drawing.Size(620, 100);
            this.DescriptionGrpBx.TabIndex = 0;
            this.DescriptionGrpBx.TabStop = false;
            //
            // instructionsTextBox
            //
            this.instructionsTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.instructionsTextBox.Location = new System.Drawing.Point(10, 20);
            this.instructionsTextBox.Name = "instructionsTextBox";
            this.instructionsTextBox.ReadOnly = true;
            this.instructionsTextBox.Size = new System.Drawing.Size(500, 70);
            this.instructionsTextBox.TabIndex = 0;
            //
            // instructionsLabel
            //
            this.instructionsLabel.Location = new System.Drawing.Point(10, 20);
            this.instructionsLabel.Name = "instructionsLabel";
            this.instructionsLabel.Size = new System.Drawing.Size(0, 0);
            this.instructionsLabel.Visible = false;
            //
            // readMoreButton
            //
            this.readMoreButton.Location = new System.Drawing.Point(520, 20);
            this.readMoreButton.Name = "readMoreButton";
            this.readMoreButton.Size = new System.Drawing.Size(90, 25);
            this.readMoreButton.TabIndex = 1;
            this.readMoreButton.Click += new System.EventHandler(this.OnReadLinkClicked);
            //
            // monitorGridBox
            //
            this.monitorGridBox.Controls.Add(this.monitorGrid);
            this.monitorGridBox.Location = new System.Drawing.Point(10, 115);
            this.monitorGridBox.Name = "monitorGridBox";
            this.monitorGridBox.Size = new System.Drawing.Size(620, 130);
            this.monitorGridBox.TabIndex = 1;
            this.monitorGridBox.TabStop = false;
            //
            // monitorGrid: the header row and the caption row are fixed, a row a monitor below them.
            //
            this.monitorGrid.Cols.Count = 3;
            this.monitorGrid.Cols.Fixed = 0;
            this.monitorGrid.Rows.Count = 2;
            this.monitorGrid.Rows.Fixed = 2;
            this.monitorGrid.Name = "monitorGrid";
            this.monitorGrid.Size = new System.Drawing.Size(620, 130);
            this.monitorGrid.TabIndex = 0;
            //
            // logGridBox
            //
            this.logGridBox.Controls.Add(this.logGrid);
            this.logGridBox.Controls.Add(this.logResetButton);
            this.logGridBox.Location = new System.Drawing.Point(10, 250);
            this.logGridBox.Name = "logGridBox";
            this.logGridBox.Size = new System.Drawing.Size(620, 130);
            this.logGridBox.TabIndex = 2;
            this.logGridBox.TabStop = false;
            //
            // logGrid: the caption row and a row a reset the ECM's log holds (three).
            //
            this.logGrid.Cols.Count = 3;
            this.logGrid.Cols.Fixed = 0;
            this.logGrid.Rows.Count = 4;
            this.logGrid.Rows.Fixed = 1;
            this.logGrid.Location = new System.Drawing.Point(10, 20);
            this.logGrid.Name = "logGrid";
            this.logGrid.Size = new System.Drawing.Size(500, 100);
            this.logGrid.TabIndex = 0;
            //
            // logResetButton
            //
            this.logResetButton.Location = new System.Drawing.Point(520, 20);
            this.logResetButton.Name = "logResetButton";
            this.logResetButton.Size = new System.Drawing.Size(90, 25);
            this.logResetButton.TabIndex = 1;
            this.logResetButton.Click += new System.EventHandler(this.OnLogResetButtonClicked);
            //
            // connectorGroupBox
            //
            this.connectorGroupBox.Controls.Add(this.connectorPictureBox);
            this.connectorGroupBox.Controls.Add(this.connectorTextBox);
            this.connectorGroupBox.Controls.Add(this.showConnectorButton);
            this.connectorGroupBox.Location = new System.Drawing.Point(10, 385);
            this.connectorGroupBox.Name = "connectorGroupBox";
            this.connectorGroupBox.Size = new System.Drawing.Size(620, 140);
            this.connectorGroupBox.TabIndex = 3;
            this.connectorGroupBox.TabStop = false;
            //
            // connectorPictureBox
            //
            this.connectorPictureBox.Image = global::DEFPumpFilterLifeMonitor.Properties.Resources.AdvEcmImage;
            this.connectorPictureBox.Location = new System.Drawing.Point(10, 20);
            this.connectorPictureBox.Name = "connectorPictureBox";
            this.connectorPictureBox.Size = new System.Drawing.Size(160, 110);
            this.connectorPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.connectorPictureBox.TabStop = false;
            //
            // connectorTextBox
            //
            this.connectorTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.connectorTextBox.Location = new System.Drawing.Point(180, 20);
            this.connectorTextBox.Name = "connectorTextBox";
            this.connectorTextBox.ReadOnly = true;
            this.connectorTextBox.Size = new System.Drawing.Size(330, 110);
            this.connectorTextBox.TabIndex = 0;
            //
            // showConnectorButton
            //
            this.showConnectorButton.Location = new System.Drawing.Point(520, 20);
            this.showConnectorButton.Name = "showConnectorButton";
            this.showConnectorButton.Size = new System.Drawing.Size(90, 25);
            this.showConnectorButton.TabIndex = 1;
            this.showConnectorButton.Click += new System.EventHandler(this.OnReadMoreClicked);
            //
            // statusGroupBox
            //
            this.statusGroupBox.Controls.Add(this.statusArea);
            this.statusGroupBox.Location = new System.Drawing.Point(10, 530);
            this.statusGroupBox.Name = "statusGroupBox";
            this.statusGroupBox.Size = new System.Drawing.Size(620, 80);
            this.statusGroupBox.TabIndex = 4;
            this.statusGroupBox.TabStop = false;
            //
            // statusArea
            //
            this.statusArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statusArea.Name = "statusArea";
            this.statusArea.ReadOnly = true;
            this.statusArea.TabIndex = 0;
            //
            // FeaturesView
            //
            this.ClientSize = new System.Drawing.Size(640, 620);
            this.Controls.Add(this.bodyPanel);
            this.Name = "FeaturesView";
            this.bodyPanel.ResumeLayout(false);
            this.DescriptionGrpBx.ResumeLayout(false);
            this.monitorGridBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.monitorGrid)).EndInit();
            this.logGridBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.logGrid)).EndInit();
            this.connectorGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.connectorPictureBox)).EndInit();
            this.statusGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
