namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
    partial class TestView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        private System.Windows.Forms.GroupBox groupBoxTestResults;
        private System.Windows.Forms.GroupBox groupBoxMonitor;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.RichTextBox richTextBoxStatus;
        private System.Windows.Forms.GroupBox groupBoxStatus;
        private System.Windows.Forms.Timer TestTimer;
        internal static TestView Instance;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGridMonitorParameters;
        private int valueColWidth = 0;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGridTestResults;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGridFaults;
        private System.Windows.Forms.Button btnPrintTestResult;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblSubtitle;

        /// <summary>
        /// The page: title and subtitle; the status area with its progress bar; the monitor grid
        /// (name, value, unit) under its header row; the results grid (parameter, status message,
        /// result), the faults grid (the checks that failed) and Print.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblSubtitle = new System.Windows.Forms.Label();
            this.groupBoxStatus = new System.Windows.Forms.GroupBox();
            this.richTextBoxStatus = new System.Windows.Forms.RichTextBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.groupBoxMonitor = new System.Windows.Forms.GroupBox();
            this.c1FlexGridMonitorParameters = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.groupBoxTestResults = new System.Windows.Forms.GroupBox();
            this.c1FlexGridTestResults = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1FlexGridFaults = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnPrintTestResult = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblTitle.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 12F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(8, 8);
            this.lblTitle.Size = new System.Drawing.Size(620, 24);
            this.lblSubtitle.Location = new System.Drawing.Point(8, 34);
            this.lblSubtitle.Size = new System.Drawing.Size(620, 20);
            // groupBoxStatus: the status text over the progress bar
            this.groupBoxStatus.Location = new System.Drawing.Point(8, 58);
            this.groupBoxStatus.Size = new System.Drawing.Size(620, 90);
            this.richTextBoxStatus.Name = "richTextBoxStatus";
            this.richTextBoxStatus.Location = new System.Drawing.Point(8, 18);
            this.richTextBoxStatus.Size = new System.Drawing.Size(604, 44);
            this.richTextBoxStatus.ReadOnly = true;
            this.progressBar.Location = new System.Drawing.Point(8, 66);
            this.progressBar.Size = new System.Drawing.Size(604, 16);
            this.progressBar.Visible = false;
            this.groupBoxStatus.Controls.Add(this.richTextBoxStatus);
            this.groupBoxStatus.Controls.Add(this.progressBar);
            // groupBoxMonitor: the monitor grid under its header row
            this.groupBoxMonitor.Location = new System.Drawing.Point(8, 152);
            this.groupBoxMonitor.Size = new System.Drawing.Size(620, 150);
            this.c1FlexGridMonitorParameters.Name = "c1FlexGridMonitorParameters";
            this.c1FlexGridMonitorParameters.Location = new System.Drawing.Point(8, 18);
            this.c1FlexGridMonitorParameters.Size = new System.Drawing.Size(604, 124);
            this.c1FlexGridMonitorParameters.Rows.Count = 1;
            this.c1FlexGridMonitorParameters.Rows.Fixed = 1;
            this.c1FlexGridMonitorParameters.Cols.Count = TestConstants.UnitsColumnIndex + 1;
            this.c1FlexGridMonitorParameters.Cols.Fixed = 0;
            this.c1FlexGridMonitorParameters.Cols[TestConstants.NameColumnIndex].Width = 300;
            this.c1FlexGridMonitorParameters.Cols[TestConstants.ValueColumnIndex].Width = 180;
            this.c1FlexGridMonitorParameters.Cols[TestConstants.UnitsColumnIndex].Width = 100;
            this.c1FlexGridMonitorParameters.AllowEditing = false;
            this.groupBoxMonitor.Controls.Add(this.c1FlexGridMonitorParameters);
            // groupBoxTestResults: the results grid, the faults grid and Print
            this.groupBoxTestResults.Location = new System.Drawing.Point(8, 306);
            this.groupBoxTestResults.Size = new System.Drawing.Size(620, 260);
            foreach (C1.Win.C1FlexGrid.C1FlexGrid grid in new[] { this.c1FlexGridTestResults, this.c1FlexGridFaults })
            {
                grid.Rows.Count = 1;
                grid.Rows.Fixed = 1;
                grid.Cols.Count = 3;
                grid.Cols.Fixed = 0;
                grid.Cols[0].Width = 220;
                grid.Cols[1].Width = 280;
                grid.Cols[2].Width = 90;
                grid.AllowEditing = false;
                this.groupBoxTestResults.Controls.Add(grid);
            }
            this.c1FlexGridTestResults.Name = "c1FlexGridTestResults";
            this.c1FlexGridTestResults.Location = new System.Drawing.Point(8, 18);
            this.c1FlexGridTestResults.Size = new System.Drawing.Size(604, 130);
            this.c1FlexGridFaults.Name = "c1FlexGridFaults";
            this.c1FlexGridFaults.Location = new System.Drawing.Point(8, 152);
            this.c1FlexGridFaults.Size = new System.Drawing.Size(604, 70);
            this.btnPrintTestResult.Name = "btnPrintTestResult";
            this.btnPrintTestResult.Text = "Print";
            this.btnPrintTestResult.Location = new System.Drawing.Point(536, 228);
            this.btnPrintTestResult.Size = new System.Drawing.Size(76, 26);
            this.btnPrintTestResult.Enabled = false;
            this.btnPrintTestResult.Click += new System.EventHandler(this.OnPrintTestData);
            this.groupBoxTestResults.Controls.Add(this.btnPrintTestResult);
            this.ClientSize = new System.Drawing.Size(636, 574);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblSubtitle);
            this.Controls.Add(this.groupBoxStatus);
            this.Controls.Add(this.groupBoxMonitor);
            this.Controls.Add(this.groupBoxTestResults);
            this.Load += new System.EventHandler(this.Page_OnLoad);
            this.ResumeLayout(false);
        }
    }
}
