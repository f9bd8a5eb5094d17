namespace Torlalor.INSITE.CNL.AddInFramework.AddinControlInfoProvider
{
    using System.Windows.Forms;

    /// <summary>
    /// Keeps the view form an add-in shows for the shell, so the add-in can let it go on unloading.
    /// </summary>
    public class ViewSelector : APPLICATIONAPILib.IViewMessageProcessor
    {
        private readonly AddInBase addInBase;

        public ViewSelector(AddInBase addInBase)
        {
            this.addInBase = addInBase;
        }

        /// <summary>
        /// The selector of the view that an add-in (its view creator) builds in the shell's window.
        /// The selector keeps no form until the add-in gives it one.
        /// </summary>
        public ViewSelector(object viewCreator, System.IntPtr parentHandle)
        {
        }

        public Torlalor.INSITE.CNL.Localization.ILocalizedStringProvider Localizer { get; set; }

        /// <summary>
        /// Whether the shell's tab of the view was closed; the add-in then builds a new view.
        /// </summary>
        public bool TabClosed { get; set; }

        /// <summary>
        /// Moves the view's form, if one is shown, into the shell's window of this handle.
        /// </summary>
        public void SetParent(System.IntPtr parentHandle)
        {
            if (this.FormObject != null)
            {
                this.FormObject.TopLevel = false;
                this.FormObject.Parent = Control.FromHandle(parentHandle);
            }
        }

        /// <summary>
        /// The view's form takes its window messages itself; none is passed on.
        /// </summary>
        public void ProcessWndMessage(int msg)
        {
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
