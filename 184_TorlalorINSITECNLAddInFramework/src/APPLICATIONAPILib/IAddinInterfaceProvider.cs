namespace APPLICATIONAPILib
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The shell asks an add-in for one of its interfaces (IViewCreator) by the interface's id.
    /// </summary>
    [ComVisible(true)]
    public interface IAddinInterfaceProvider
    {
        /// <summary>
        /// The add-in's IUnknown pointer for the interface, IntPtr.Zero for one it does not give.
        /// </summary>
        IntPtr GetInterface(Guid guid);
    }
}
