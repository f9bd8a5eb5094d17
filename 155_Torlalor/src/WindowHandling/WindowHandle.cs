using System;
using System.Windows.Forms;

namespace WindowHandling
{
    /// <summary>
    /// A window of the shell by its handle: Activate brings it to the front, Release lets it go.
    /// </summary>
    internal class WindowHandle : IWindowHandle
    {
        public WindowHandle(IntPtr handle)
        {
            this.Handle = handle;
        }

        public IntPtr Handle { get; private set; }

        public void Activate()
        {
            Control window = Control.FromHandle(this.Handle);
            if (window != null)
            {
                window.BringToFront();
            }
        }

        public void Release()
        {
            this.Handle = IntPtr.Zero;
        }
    }
}
