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
      }
      #endregion
   }
}
