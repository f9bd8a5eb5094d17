using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.CNL.SpecialFeatures
{
    /// <summary>
    /// The window every feature page derives from. It keeps what the host hands it (the kernel,
    /// the shell, the error display, the helper and the feature's registry key) and passes the
    /// host's calls on to the overrides: Init, SetHelper, UnLoad, DisplayHelp and the print calls.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public class ECMPropertyPage : Form, IECMPropertyPage
    {
        /// <summary>
        /// The display the page's errors go to, as the host gave it.
        /// </summary>
        protected IErrorDisplay errorDisplay;

        private object kernel;
        private object shell;
        private object helper;
        private string registryKeyPath;

        public ECMPropertyPage()
        {
        }

        /// <summary>
        /// The kernel (IECMServices) the page works on.
        /// </summary>
        public object Kernel
        {
            get { return kernel; }
        }

        /// <summary>
        /// The host application that shows the page; it owns the page's dialogs.
        /// </summary>
        public object Shell
        {
            get { return shell; }
        }

        /// <summary>
        /// The helper (the feature's logic) the host gave the page.
        /// </summary>
        public object Helper
        {
            get { return helper; }
        }

        /// <summary>
        /// The registry key of the feature's settings, as given to Init.
        /// </summary>
        public string RegistryKeyPath
        {
            get { return registryKeyPath; }
        }

        /// <summary>
        /// The connection and ECU whose data the page shows, when its helper has them.
        /// </summary>
        public string DataDescription
        {
            get
            {
                ECMPropertyPageHelper pageHelper = helper as ECMPropertyPageHelper;
                if (pageHelper == null)
                {
                    return string.Empty;
                }
                return string.Format("Connection {0}, ECU {1}", pageHelper.ConnectionId, pageHelper.ModuleId);
            }
        }

        #region IECMPropertyPage

        void IECMPropertyPage.SetKernel(object kernel, object shell, IErrorDisplay errorDisplay)
        {
            this.kernel = kernel;
            this.shell = shell;
            this.errorDisplay = errorDisplay;
        }

        void IECMPropertyPage.SetHelper(object pUnkHelper)
        {
            // Kept before the override runs, so Helper is set whether or not it calls the base.
            helper = pUnkHelper;
            SetHelper(pUnkHelper);
        }

        void IECMPropertyPage.Init(string regKeyPath)
        {
            registryKeyPath = regKeyPath;
            Init(regKeyPath);
        }

        void IECMPropertyPage.UnLoad()
        {
            // The override still sees the helper and the kernel; the page lets go of them after.
            UnLoad();
            helper = null;
            kernel = null;
            shell = null;
            errorDisplay = null;
        }

        void IECMPropertyPage.DisplayHelp()
        {
            DisplayHelp();
        }

        void IECMPropertyPage.CanPrint(out bool bCanPrint)
        {
            CanPrint(out bCanPrint);
        }

        void IECMPropertyPage.Print(bool bPrompt)
        {
            Print(bPrompt);
        }

        void IECMPropertyPage.CanPrintPreview(out bool bCanPrint)
        {
            CanPrintPreview(out bCanPrint);
        }

        void IECMPropertyPage.PrintPreview()
        {
            PrintPreview();
        }

        #endregion

        #region Overridables

        /// <summary>
        /// Called once the page has its kernel; feature initialization goes here.
        /// </summary>
        protected virtual void Init(string regKeyPath)
        {
        }

        protected virtual void SetHelper(object pUnkHelper)
        {
        }

        /// <summary>
        /// Called before the host closes the page.
        /// </summary>
        protected virtual void UnLoad()
        {
        }

        protected virtual void DisplayHelp()
        {
        }

        /// <summary>
        /// A page prints nothing unless it overrides the print calls.
        /// </summary>
        protected virtual void CanPrint(out bool bCanPrint)
        {
            bCanPrint = false;
        }

        protected virtual void Print(bool bPrompt)
        {
        }

        protected virtual void CanPrintPreview(out bool bCanPrint)
        {
            bCanPrint = false;
        }

        protected virtual void PrintPreview()
        {
        }

        #endregion

        /// <summary>
        /// The document of a helper: the helper itself, as the type the page asks for (null when
        /// it is not one).
        /// </summary>
        protected T GetDocument<T>(object pUnkHelper) where T : class
        {
            return pUnkHelper as T;
        }

        /// <summary>
        /// Centers the page on the window that shows it: its owner, its parent, or else the
        /// screen's working area.
        /// </summary>
        protected void SetCenterLocation()
        {
            Rectangle area;
            if (Owner != null)
            {
                area = Owner.Bounds;
            }
            else if (Parent != null)
            {
                area = Parent.ClientRectangle;
            }
            else
            {
                area = Screen.FromControl(this).WorkingArea;
            }
            Location = new Point(area.X + (area.Width - Width) / 2, area.Y + (area.Height - Height) / 2);
        }
    }
}
