/*
 * Shows a localized busy window with a marquee bar while work runs: the constructor keeps the
 * view's localization provider, builds the controls and fills their text, and ShowProgressBar
 * displays it.
 */
using System.Windows.Forms;

using Torlalor.INSITE.CNL.Localization;

namespace Torlalor.INSITE.AFTHistoryVer2
{
   public partial class FeatureProgressBarWnd : Form
   {
      private IFeatureView view;
      private ILocalizedStringProvider localization;

      #region Constructor
      public FeatureProgressBarWnd(FeatureView objView)
      {
         view = objView;
         localization = objView.LocalizationProvider;
         
         InitializeComponent();
         
         Enabled = false;
         // Must follow InitializeComponent, since LoadUI writes to busyLabel.
         LoadUI();

         ShowInTaskbar = true;
         SendToBack();
      }
      #endregion

      #region UI manipulation
      public void LoadUI()
      {
         Text = localization.GetLocalizedString("Title");
         busyLabel.Text = localization.GetLocalizedString("Busy");
      }

      public void ShowProgressBar()
      {
         Show();
         // Repaints at once so the title and label appear right after Show.
         Refresh();
      }
      #endregion

      #region Windows Forms Designer generated code
      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }
      #endregion
   }
}
