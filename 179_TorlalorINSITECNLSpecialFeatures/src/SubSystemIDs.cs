namespace Torlalor.INSITE.CNL.SpecialFeatures
{
    /// <summary>
    /// The kernel services a feature helper hands out through GetSubSystem.
    /// </summary>
    public enum SubSystemIDs
    {
        ECMServices,
        DataService,
        MonitorManager
    }
}
