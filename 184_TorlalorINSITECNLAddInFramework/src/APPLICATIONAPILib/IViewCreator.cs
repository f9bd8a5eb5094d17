namespace APPLICATIONAPILib
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Builds an add-in's view in a window of the shell.
    /// </summary>
    [ComVisible(true)]
    public interface IViewCreator
    {
        /// <summary>
        /// Builds the view in the parent window (its handle) and returns the processor of its messages.
        /// </summary>
        IViewMessageProcessor CreateView(long lhwndParent);

        /// <summary>
        /// The handle of the view's icon, IntPtr.Zero for none.
        /// </summary>
        IntPtr GetWindowICON();
    }
}
