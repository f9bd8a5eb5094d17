namespace APPLICATIONAPILib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Takes the window messages the shell passes on to an add-in's view.
    /// </summary>
    [ComVisible(true)]
    public interface IViewMessageProcessor
    {
        void ProcessWndMessage(int msg);
    }
}
