namespace Torlalor.INSITE.CNL.AddInFramework.AddinControlInfoProvider
{
    using System.Windows.Forms;

    /// <summary>
    /// Keeps the view form an add-in shows for the shell, so the add-in can let it go on unloading.
    /// </summary>
    public class ViewSelector
    {
        private readonly AddInBase addInBase;

        public ViewSelector(AddInBase addInBase)
        {
            this.addInBase = addInBase;
        }

        /// <summary>
        /// The form of the add-in's view; null when none is shown.
        /// </summary>
        public Form FormObject { get; set; }

        /// <summary>
        /// Closes the view's form, if one is still shown.
        /// </summary>
        public void UnloadViewsInstance()
        {
            if (this.FormObject != null && !this.FormObject.IsDisposed)
            {
                this.FormObject.Close();
            }
            this.FormObject = null;
        }
    }
}
