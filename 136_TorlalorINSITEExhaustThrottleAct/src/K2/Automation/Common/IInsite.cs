namespace Torlalor.K2.Automation.Common
{
    /// <summary>
    /// The kernel as the K2 automation framework sees it: it hands out its services by their
    /// interface.
    /// </summary>
    public interface IInsite
    {
        /// <summary>
        /// The kernel's service of the interface asked for; null when it has none.
        /// </summary>
        T GetService<T>() where T : class;
    }
}
