namespace Torlalor.INSITE.FuelInjectorLifeCycleMonitor
{
    /// <summary>
    /// A window the refresh window blocks while it is shown.
    /// </summary>
    public interface IRefresh
    {
        /// <summary>
        /// Takes no user action until the window is closed.
        /// </summary>
        void BlockActions();
    }
}
