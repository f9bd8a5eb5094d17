namespace Torlalor.JALNOTEC.LOMMetricHistory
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
        private System.Windows.Forms.Button showButton;
        private System.Windows.Forms.GroupBox instructionsGroupBox;
        private System.Windows.Forms.Label instructionsLabel;
        private System.Windows.Forms.GroupBox logGroupBox;
        private System.Windows.Forms.DataGridView logGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn keyOnTimeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ecmRealTimeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn averageLomColumn;
        private System.Windows.Forms.Button resetButton;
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
            this.showButton = new System.Windows.Forms.Button();
            this.instructionsGroupBox = new System.Windows.Forms.GroupBox();
            this.instructionsLabel = new System.Windows.Forms.Label();
            this.logGroupBox = new System.Windows.Forms.GroupBox();
            this.logGrid = new System.Windows.Forms.DataGridView();
            this.keyOnTimeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ecmRealTimeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.averageLomColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.resetButton = new System.Windows.Forms.Button();
            this.statusTextBox = new System.Windows.Forms.TextBox();
            this.panel.SuspendLayout();
            this.instructionsGroupBox.SuspendLayout();
            this.logGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logGrid)).BeginInit();
            this.SuspendLayout();
            //
            // panel
            //
            this.panel.BackColor = System.Drawing.SystemColors.Window;
            this.panel.Controls.Add(this.titleLabel);
            this.panel.Controls.Add(this.subtitleLabel);
            this.panel.Controls.Add(this.helpButton);
            this.panel.Controls.Add(this.showButton);
            this.panel.Controls.Add(this.instructionsGroupBox);
            this.panel.Controls.Add(this.logGroupBox);
            this.panel.Controls.Add(this.statusTextBox);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(600, 445);
            this.panel.TabIndex = 0;
            this.panel.OnLoadUIPage += new System.EventHandler(this.OnPanelLoadUIPage);
            //
            // titleLabel
            //
            this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.titleLabel.Location = new System.Drawing.Point(12, 9);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(370, 20);
            this.titleLabel.TabIndex = 0;
            //
            // subtitleLabel
            //
            this.subtitleLabel.Location = new System.Drawing.Point(12, 32);
            this.subtitleLabel.Name = "subtitleLabel";
            this.subtitleLabel.Size = new System.Drawing.Size(370, 18);
            this.subtitleLabel.TabIndex = 1;
            //
            // helpButton
            //
            this.helpButton.Location = new System.Drawing.Point(512, 9);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(75, 23);
            this.helpButton.TabIndex = 2;
            this.helpButton.Click += new System.EventHandler(this.OnHelpButtonClick);
            //
            // showButton
            //
            this.showButton.Location = new System.Drawing.Point(391, 9);
            this.showButton.Name = "showButton";
            this.showButton.Size = new System.Drawing.Size(115, 23);
            this.showButton.TabIndex = 3;
            this.showButton.Click += new System.EventHandler(this.OnShowButtonClick);
            //
            // instructionsGroupBox
            //
            this.instructionsGroupBox.Controls.Add(this.instructionsLabel);
            this.instructionsGroupBox.Location = new System.Drawing.Point(12, 55);
            this.instructionsGroupBox.Name = "instructionsGroupBox";
            this.instructionsGroupBox.Size = new System.Drawing.Size(575, 85);
            this.instructionsGroupBox.TabIndex = 4;
            this.instructionsGroupBox.TabStop = false;
            this.instructionsGroupBox.Visible = false;
            //
            // instructionsLabel
            //
            this.instructionsLabel.Location = new System.Drawing.Point(12, 20);
            this.instructionsLabel.Name = "instructionsLabel";
            this.instructionsLabel.Size = new System.Drawing.Size(550, 58);
            this.instructionsLabel.TabIndex = 0;
            //
            // logGroupBox
            //
            this.logGroupBox.Controls.Add(this.logGrid);
            this.logGroupBox.Controls.Add(this.resetButton);
            this.logGroupBox.Location = new System.Drawing.Point(12, 148);
            this.logGroupBox.Name = "logGroupBox";
            this.logGroupBox.Size = new System.Drawing.Size(575, 255);
            this.logGroupBox.TabIndex = 5;
            this.logGroupBox.TabStop = false;
            //
            // logGrid
            //
            this.logGrid.AllowUserToAddRows = false;
            this.logGrid.AllowUserToDeleteRows = false;
            this.logGrid.AllowUserToResizeRows = false;
            this.logGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.logGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.logGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.keyOnTimeColumn,
            this.ecmRealTimeColumn,
            this.averageLomColumn});
            this.logGrid.Location = new System.Drawing.Point(15, 22);
            this.logGrid.MultiSelect = false;
            this.logGrid.Name = "logGrid";
            this.logGrid.ReadOnly = true;
            this.logGrid.RowHeadersWidth = 120;
            this.logGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.logGrid.Size = new System.Drawing.Size(545, 190);
            this.logGrid.TabIndex = 0;
            //
            // keyOnTimeColumn
            //
            this.keyOnTimeColumn.Name = "keyOnTimeColumn";
            this.keyOnTimeColumn.ReadOnly = true;
            this.keyOnTimeColumn.Width = 130;
            //
            // ecmRealTimeColumn
            //
            this.ecmRealTimeColumn.Name = "ecmRealTimeColumn";
            this.ecmRealTimeColumn.ReadOnly = true;
            this.ecmRealTimeColumn.Width = 160;
            //
            // averageLomColumn
            //
            this.averageLomColumn.Name = "averageLomColumn";
            this.averageLomColumn.ReadOnly = true;
            this.averageLomColumn.Width = 110;
            //
            // resetButton
            //
            this.resetButton.Location = new System.Drawing.Point(465, 220);
            this.resetButton.Name = "resetButton";
            this.resetButton.Size = new System.Drawing.Size(95, 23);
            this.resetButton.TabIndex = 1;
            this.resetButton.Click += new System.EventHandler(this.OnResetButtonClick);
            //
            // statusTextBox
            //
            this.statusTextBox.Location = new System.Drawing.Point(12, 412);
            this.statusTextBox.Name = "statusTextBox";
            this.statusTextBox.ReadOnly = true;
            this.statusTextBox.Size = new System.Drawing.Size(575, 20);
            this.statusTextBox.TabIndex = 6;
            //
            // FeaturesView
            //
            this.ClientSize = new System.Drawing.Size(600, 445);
            this.Controls.Add(this.panel);
            this.Name = "FeaturesView";
            this.Text = "LOM Metric History";
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            this.instructionsGroupBox.ResumeLayout(false);
            this.logGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.logGrid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
