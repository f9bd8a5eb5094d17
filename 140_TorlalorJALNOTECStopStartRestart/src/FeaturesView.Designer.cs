namespace Torlalor.JALNOTEC.StopStartRestartHistory
{
    partial class FeaturesView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Torlalor.INSITE.CNL.SpecialFeatures.CustomPanel panel;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Label subtitleLabel;
        private System.Windows.Forms.Button helpButton;
        private System.Windows.Forms.GroupBox logGroupBox;
        private System.Windows.Forms.DataGridView logGrid;
        private System.Windows.Forms.Button resetButton;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.GroupBox monitorGroupBox;
        private System.Windows.Forms.DataGridView monitorGrid;
        private System.Windows.Forms.GroupBox statusGroupBox;
        private System.Windows.Forms.TextBox statusTextBox;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel = new Torlalor.INSITE.CNL.SpecialFeatures.CustomPanel();
            this.titleLabel = new System.Windows.Forms.Label();
            this.subtitleLabel = new System.Windows.Forms.Label();
            this.helpButton = new System.Windows.Forms.Button();
            this.logGroupBox = new System.Windows.Forms.GroupBox();
            this.logGrid = new System.Windows.Forms.DataGridView();
            this.resetButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.monitorGroupBox = new System.Windows.Forms.GroupBox();
            this.monitorGrid = new System.Windows.Forms.DataGridView();
            this.statusGroupBox = new System.Windows.Forms.GroupBox();
            this.statusTextBox = new System.Windows.Forms.TextBox();
            this.panel.SuspendLayout();
            this.logGroupBox.SuspendLayout();
            this.monitorGroupBox.SuspendLayout();
            this.statusGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.monitorGrid)).BeginInit();
            this.SuspendLayout();
            //
            // panel
            //
            this.panel.BackColor = System.Drawing.SystemColors.Window;
            this.panel.Controls.Add(this.titleLabel);
            this.panel.Controls.Add(this.subtitleLabel);
            this.panel.Controls.Add(this.helpButton);
            this.panel.Controls.Add(this.logGroupBox);
            this.panel.Controls.Add(this.monitorGroupBox);
            this.panel.Controls.Add(this.statusGroupBox);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(800, 560);
            this.panel.TabIndex = 0;
            this.panel.OnLoadUIPage += new System.EventHandler(this.OnPanelLoadUIPage);
            //
            // titleLabel
            //
            this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.titleLabel.Location = new System.Drawing.Point(12, 9);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(500, 20);
            this.titleLabel.TabIndex = 0;
            //
            // subtitleLabel
            //
            this.subtitleLabel.Location = new System.Drawing.Point(12, 32);
            this.subtitleLabel.Name = "subtitleLabel";
            this.subtitleLabel.Size = new System.Drawing.Size(500, 18);
            this.subtitleLabel.TabIndex = 1;
            //
            // helpButton
            //
            this.helpButton.Location = new System.Drawing.Point(712, 9);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(95, 23);
            this.helpButton.TabIndex = 2;
            this.helpButton.Click += new System.EventHandler(this.OnHelpButtonClick);
            //
            // logGroupBox
            //
            this.logGroupBox.Controls.Add(this.logGrid);
            this.logGroupBox.Controls.Add(this.resetButton);
            this.logGroupBox.Controls.Add(this.saveButton);
            this.logGroupBox.Location = new System.Drawing.Point(12, 55);
            this.logGroupBox.Name = "logGroupBox";
            this.logGroupBox.Size = new System.Drawing.Size(775, 250);
            this.logGroupBox.TabIndex = 3;
            this.logGroupBox.TabStop = false;
            //
            // logGrid
            //
            this.logGrid.AllowUserToAddRows = false;
            this.logGrid.AllowUserToDeleteRows = false;
            this.logGrid.AllowUserToResizeRows = false;
            this.logGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.logGrid.ColumnCount = 13;
            this.logGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.logGrid.Location = new System.Drawing.Point(15, 22);
            this.logGrid.Name = "logGrid";
            this.logGrid.ReadOnly = true;
            this.logGrid.RowHeadersVisible = false;
            this.logGrid.Size = new System.Drawing.Size(745, 185);
            this.logGrid.TabIndex = 0;
            //
            // resetButton
            //
            this.resetButton.Location = new System.Drawing.Point(564, 215);
            this.resetButton.Name = "resetButton";
            this.resetButton.Size = new System.Drawing.Size(95, 23);
            this.resetButton.TabIndex = 1;
            this.resetButton.Click += new System.EventHandler(this.OnResetButtonClick);
            //
            // saveButton
            //
            this.saveButton.Location = new System.Drawing.Point(665, 215);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(95, 23);
            this.saveButton.TabIndex = 2;
            this.saveButton.Click += new System.EventHandler(this.OnSaveButtonClick);
            //
            // monitorGroupBox
            //
            this.monitorGroupBox.Controls.Add(this.monitorGrid);
            this.monitorGroupBox.Location = new System.Drawing.Point(12, 312);
            this.monitorGroupBox.Name = "monitorGroupBox";
            this.monitorGroupBox.Size = new System.Drawing.Size(775, 150);
            this.monitorGroupBox.TabIndex = 4;
            this.monitorGroupBox.TabStop = false;
            //
            // monitorGrid
            //
            this.monitorGrid.AllowUserToAddRows = false;
            this.monitorGrid.AllowUserToDeleteRows = false;
            this.monitorGrid.AllowUserToResizeRows = false;
            this.monitorGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.monitorGrid.ColumnCount = 3;
            this.monitorGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.monitorGrid.Location = new System.Drawing.Point(15, 22);
            this.monitorGrid.Name = "monitorGrid";
            this.monitorGrid.ReadOnly = true;
            this.monitorGrid.RowHeadersVisible = false;
            this.monitorGrid.Size = new System.Drawing.Size(745, 115);
            this.monitorGrid.TabIndex = 0;
            //
            // statusGroupBox
            //
            this.statusGroupBox.Controls.Add(this.statusTextBox);
            this.statusGroupBox.Location = new System.Drawing.Point(12, 470);
            this.statusGroupBox.Name = "statusGroupBox";
            this.statusGroupBox.Size = new System.Drawing.Size(775, 75);
            this.statusGroupBox.TabIndex = 5;
            this.statusGroupBox.TabStop = false;
            //
            // statusTextBox
            //
            this.statusTextBox.Location = new System.Drawing.Point(15, 22);
            this.statusTextBox.Multiline = true;
            this.statusTextBox.Name = "statusTextBox";
            this.statusTextBox.ReadOnly = true;
            this.statusTextBox.Size = new System.Drawing.Size(745, 40);
            this.statusTextBox.TabIndex = 0;
            //
            // FeaturesView
            //
            this.ClientSize = new System.Drawing.Size(800, 560);
            this.Controls.Add(this.panel);
            this.Name = "FeaturesView";
            this.Text = "Stop Start Restart History";
            this.panel.ResumeLayout(false);
            this.logGroupBox.ResumeLayout(false);
            this.monitorGroupBox.ResumeLayout(false);
            this.statusGroupBox.ResumeLayout(false);
            this.statusGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.monitorGrid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
