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
    }
}
