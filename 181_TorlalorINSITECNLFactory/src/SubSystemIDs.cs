namespace Torlalor.INSITE.CNL.Factory
{
    /// <summary>
    /// The kernel subsystems an add-in asks its page helper for.
    /// </summary>
    public enum SubSystemIDs
    {
        ECMServices,
        DataService,
        MonitorManager
    }
}
