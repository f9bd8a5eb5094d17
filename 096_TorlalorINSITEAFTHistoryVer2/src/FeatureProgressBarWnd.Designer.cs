using System.Windows.Forms;

namespace Torlalor.INSITE.AFTHistoryVer2
{
   public partial class FeatureProgressBarWnd : Form
   {
      #region private members
      /// <summary>
      /// The requried designer container.
      /// </summary>
      private System.ComponentModel.IContainer components;
      private ProgressBar progressBar;
      private Label busyLabel;
      private Panel statusBarPanel;
      #endregion
      
      #region Component Designer generated code
      private void InitializeComponent() {
         components = new System.ComponentModel.Container();
         statusBarPanel = new Panel { Dock = DockStyle.Fill };
         busyLabel = new Label { Location = new System.Drawing.Point(8, 8), Size = new System.Drawing.Size(280, 20) };
         progressBar = new ProgressBar { Location = new System.Drawing.Point(8, 32), Size = new System.Drawing.Size(280, 20), Style = ProgressBarStyle.Marquee };
         statusBarPanel.Controls.Add(busyLabel);
         statusBarPanel.Controls.Add(progressBar);
         ClientSize = new System.Drawing.Size(296, 64);
         FormBorderStyle = FormBorderStyle.FixedDialog;
         StartPosition = FormStartPosition.CenterScreen;
         Controls.Add(statusBarPanel);
      }
      #endregion
   }
}
