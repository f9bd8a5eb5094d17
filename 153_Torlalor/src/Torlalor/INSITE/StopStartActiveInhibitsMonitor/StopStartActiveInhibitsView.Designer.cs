namespace Torlalor.INSITE.StopStartActiveInhibitsMonitor
{
    partial class StopStartActiveInhibitsView
    {
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Label subtitleLabel;
        private System.Windows.Forms.GroupBox monitorGroupBox;
        private System.Windows.Forms.DataGridView monitorGrid;
        private System.Windows.Forms.GroupBox inhibitsGroupBox;
        private System.Windows.Forms.DataGridView inhibitsGrid;
        private System.Windows.Forms.GroupBox externalGroupBox;
        private System.Windows.Forms.DataGridView externalGrid;

        private static System.Windows.Forms.DataGridView NewGrid(string name, string header1, string header2)
        {
            System.Windows.Forms.DataGridView grid = new System.Windows.Forms.DataGridView();
            grid.Name = name;
            grid.Dock = System.Windows.Forms.DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.ReadOnly = true;
            grid.RowHeadersVisible = false;
            grid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            grid.Columns.Add(name + "Column1", header1);
            grid.Columns.Add(name + "Column2", header2);
            return grid;
        }

        private void InitializeComponent()
        {
            this.titleLabel = new System.Windows.Forms.Label();
            this.subtitleLabel = new System.Windows.Forms.Label();
            this.monitorGroupBox = new System.Windows.Forms.GroupBox();
            this.monitorGrid = NewGrid("monitorGrid", "Parameter", "Value");
            this.inhibitsGroupBox = new System.Windows.Forms.GroupBox();
            this.inhibitsGrid = NewGrid("inhibitsGrid", "Inhibit", "Active");
            this.externalGroupBox = new System.Windows.Forms.GroupBox();
            this.externalGrid = NewGrid("externalGrid", "Device", "Number of Resets");
            this.SuspendLayout();
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Location = new System.Drawing.Point(8, 8);
            this.titleLabel.Size = new System.Drawing.Size(600, 20);
            this.subtitleLabel.Name = "subtitleLabel";
            this.subtitleLabel.Location = new System.Drawing.Point(8, 30);
            this.subtitleLabel.Size = new System.Drawing.Size(600, 20);
            this.monitorGroupBox.Name = "monitorGroupBox";
            this.monitorGroupBox.Location = new System.Drawing.Point(8, 56);
            this.monitorGroupBox.Size = new System.Drawing.Size(600, 110);
            this.monitorGroupBox.Controls.Add(this.monitorGrid);
            this.inhibitsGroupBox.Name = "inhibitsGroupBox";
            this.inhibitsGroupBox.Location = new System.Drawing.Point(8, 172);
            this.inhibitsGroupBox.Size = new System.Drawing.Size(600, 130);
            this.inhibitsGroupBox.Controls.Add(this.inhibitsGrid);
            this.externalGroupBox.Name = "externalGroupBox";
            this.externalGroupBox.Location = new System.Drawing.Point(8, 308);
            this.externalGroupBox.Size = new System.Drawing.Size(600, 150);
            this.externalGroupBox.Visible = false;
            this.externalGroupBox.Controls.Add(this.externalGrid);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.subtitleLabel);
            this.Controls.Add(this.monitorGroupBox);
            this.Controls.Add(this.inhibitsGroupBox);
            this.Controls.Add(this.externalGroupBox);
            this.Name = "StopStartActiveInhibitsView";
            this.Size = new System.Drawing.Size(620, 470);
            this.Load += new System.EventHandler(this.OnPageLoad);
            this.ResumeLayout(false);
        }
    }
}
