namespace Torlalor.JALNOTEC.AFTDieselOxidationCatalystEfficiency
{
    partial class AFTDieselOxidationCatalystEfficiencyView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Torlalor.INSITE.CNL.SpecialFeatures.CustomPanel panel;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Label subtitleLabel;
        private System.Windows.Forms.Label ecmPartNumberAndNameLabel;
        private System.Windows.Forms.Panel statusIndicator;
        private System.Windows.Forms.Button helpButton;
        private System.Windows.Forms.GroupBox historyLogGroupBox;
        private AFTDOCDEfficiencyDataGridView historyLogGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn ecmRunTimeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn calValueColumn;
        private System.Windows.Forms.Button readButton;
        private System.Windows.Forms.Panel helpPanel;
        private System.Windows.Forms.Label helpTextLabel;
        private System.Windows.Forms.Button helpReadButton;
        private System.Windows.Forms.Button helpCloseButton;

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
            this.ecmPartNumberAndNameLabel = new System.Windows.Forms.Label();
            this.statusIndicator = new System.Windows.Forms.Panel();
            this.helpButton = new System.Windows.Forms.Button();
            this.historyLogGroupBox = new System.Windows.Forms.GroupBox();
            this.historyLogGrid = new Torlalor.JALNOTEC.AFTDieselOxidationCatalystEfficiency.AFTDOCDEfficiencyDataGridView();
            this.ecmRunTimeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.calValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.readButton = new System.Windows.Forms.Button();
            this.helpPanel = new System.Windows.Forms.Panel();
            this.helpTextLabel = new System.Windows.Forms.Label();
            this.helpReadButton = new System.Windows.Forms.Button();
            this.helpCloseButton = new System.Windows.Forms.Button();
            this.panel.SuspendLayout();
            this.historyLogGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.historyLogGrid)).BeginInit();
            this.helpPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // panel
            //
            this.panel.BackColor = System.Drawing.SystemColors.Window;
            this.panel.Controls.Add(this.helpPanel);
            this.panel.Controls.Add(this.titleLabel);
            this.panel.Controls.Add(this.subtitleLabel);
            this.panel.Controls.Add(this.ecmPartNumberAndNameLabel);
            this.panel.Controls.Add(this.statusIndicator);
            this.panel.Controls.Add(this.helpButton);
            this.panel.Controls.Add(this.historyLogGroupBox);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(600, 460);
            this.panel.TabIndex = 0;
            this.panel.OnLoadUIPage += new System.EventHandler(this.OnPanelLoadUIPage);
            //
            // titleLabel
            //
            this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.titleLabel.Location = new System.Drawing.Point(12, 9);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(490, 20);
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Aftertreatment Diesel Oxidation Catalyst Efficiency";
            //
            // subtitleLabel
            //
            this.subtitleLabel.Location = new System.Drawing.Point(12, 32);
            this.subtitleLabel.Name = "subtitleLabel";
            this.subtitleLabel.Size = new System.Drawing.Size(490, 18);
            this.subtitleLabel.TabIndex = 1;
            this.subtitleLabel.Text = "History";
            //
            // ecmPartNumberAndNameLabel
            //
            this.ecmPartNumberAndNameLabel.Location = new System.Drawing.Point(12, 55);
            this.ecmPartNumberAndNameLabel.Name = "ecmPartNumberAndNameLabel";
            this.ecmPartNumberAndNameLabel.Size = new System.Drawing.Size(460, 18);
            this.ecmPartNumberAndNameLabel.TabIndex = 2;
            //
            // statusIndicator
            //
            this.statusIndicator.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.statusIndicator.Location = new System.Drawing.Point(482, 55);
            this.statusIndicator.Name = "statusIndicator";
            this.statusIndicator.Size = new System.Drawing.Size(16, 16);
            this.statusIndicator.TabIndex = 3;
            //
            // helpButton
            //
            this.helpButton.Location = new System.Drawing.Point(512, 9);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(75, 23);
            this.helpButton.TabIndex = 4;
            this.helpButton.Text = "Help";
            this.helpButton.Click += new System.EventHandler(this.OnHelpButtonClick);
            //
            // historyLogGroupBox
            //
            this.historyLogGroupBox.Controls.Add(this.historyLogGrid);
            this.historyLogGroupBox.Controls.Add(this.readButton);
            this.historyLogGroupBox.Location = new System.Drawing.Point(12, 82);
            this.historyLogGroupBox.Name = "historyLogGroupBox";
            this.historyLogGroupBox.Size = new System.Drawing.Size(575, 365);
            this.historyLogGroupBox.TabIndex = 5;
            this.historyLogGroupBox.TabStop = false;
            this.historyLogGroupBox.Text = "History Log";
            //
            // historyLogGrid
            //
            this.historyLogGrid.AllowUserToAddRows = false;
            this.historyLogGrid.AllowUserToDeleteRows = false;
            this.historyLogGrid.AllowUserToResizeRows = false;
            this.historyLogGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.historyLogGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.historyLogGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ecmRunTimeColumn,
            this.calValueColumn});
            this.historyLogGrid.Location = new System.Drawing.Point(15, 22);
            this.historyLogGrid.MultiSelect = false;
            this.historyLogGrid.Name = "historyLogGrid";
            this.historyLogGrid.ReadOnly = true;
            this.historyLogGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.historyLogGrid.Size = new System.Drawing.Size(545, 300);
            this.historyLogGrid.TabIndex = 0;
            //
            // ecmRunTimeColumn
            //
            this.ecmRunTimeColumn.HeaderText = "ECM Run Time (hh:mm:ss)";
            this.ecmRunTimeColumn.Name = "ecmRunTimeColumn";
            this.ecmRunTimeColumn.ReadOnly = true;
            this.ecmRunTimeColumn.Width = 220;
            //
            // calValueColumn
            //
            this.calValueColumn.HeaderText = "DOC Efficiency Calculation Value";
            this.calValueColumn.Name = "calValueColumn";
            this.calValueColumn.ReadOnly = true;
            this.calValueColumn.Width = 260;
            //
            // readButton
            //
            this.readButton.Location = new System.Drawing.Point(485, 331);
            this.readButton.Name = "readButton";
            this.readButton.Size = new System.Drawing.Size(75, 23);
            this.readButton.TabIndex = 1;
            this.readButton.Text = "Read";
            this.readButton.Click += new System.EventHandler(this.OnReadButtonClick);
            //
            // helpPanel
            //
            this.helpPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.helpPanel.Controls.Add(this.helpTextLabel);
            this.helpPanel.Controls.Add(this.helpReadButton);
            this.helpPanel.Controls.Add(this.helpCloseButton);
            this.helpPanel.Location = new System.Drawing.Point(100, 120);
            this.helpPanel.Name = "helpPanel";
            this.helpPanel.Size = new System.Drawing.Size(400, 150);
            this.helpPanel.TabIndex = 6;
            this.helpPanel.Visible = false;
            //
            // helpTextLabel
            //
            this.helpTextLabel.Location = new System.Drawing.Point(10, 10);
            this.helpTextLabel.Name = "helpTextLabel";
            this.helpTextLabel.Size = new System.Drawing.Size(378, 90);
            this.helpTextLabel.TabIndex = 0;
            this.helpTextLabel.Text = "Read shows the DOC efficiency log the ECM keeps: the ECM run time of each record and the DOC efficiency calculation value then, the earliest first.";
            //
            // helpReadButton
            //
            this.helpReadButton.Location = new System.Drawing.Point(232, 113);
            this.helpReadButton.Name = "helpReadButton";
            this.helpReadButton.Size = new System.Drawing.Size(75, 23);
            this.helpReadButton.TabIndex = 1;
            this.helpReadButton.Text = "Read";
            this.helpReadButton.Click += new System.EventHandler(this.OnHelpReadButtonClick);
            //
            // helpCloseButton
            //
            this.helpCloseButton.Location = new System.Drawing.Point(313, 113);
            this.helpCloseButton.Name = "helpCloseButton";
            this.helpCloseButton.Size = new System.Drawing.Size(75, 23);
            this.helpCloseButton.TabIndex = 2;
            this.helpCloseButton.Text = "Close";
            this.helpCloseButton.Click += new System.EventHandler(this.OnHelpCloseButtonClick);
            //
            // AFTDieselOxidationCatalystEfficiencyView
            //
            this.ClientSize = new System.Drawing.Size(600, 460);
            this.Controls.Add(this.panel);
            this.Name = "AFTDieselOxidationCatalystEfficiencyView";
            this.Text = "Aftertreatment Diesel Oxidation Catalyst Efficiency";
            this.panel.ResumeLayout(false);
            this.historyLogGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.historyLogGrid)).EndInit();
            this.helpPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
