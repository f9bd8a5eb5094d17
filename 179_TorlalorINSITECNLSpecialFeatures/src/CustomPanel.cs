using System;
using System.Windows.Forms;

namespace Torlalor.INSITE.CNL.SpecialFeatures
{
    /// <summary>
    /// The panel a feature page lays its controls on. It tells the page when it is first shown,
    /// so the page fills its controls then.
    /// </summary>
    public class CustomPanel : Panel
    {
        public event EventHandler OnLoadUIPage;

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            EventHandler handler = OnLoadUIPage;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
