namespace Torlalor.UpdateManager
{
    /// <summary>
    /// How the Update Manager reaches the internet. Several names stand for one mode, as the
    /// settings, the push service and the download jobs each name it.
    /// </summary>
    public enum ProxyMode
    {
        NoProxy = 0,
        Autodetect = NoProxy,
        SystemDefaults = 1,
        Automatic = SystemDefaults,
        BackupProxy = SystemDefaults,
        ManualSettings = 2,
        Manual = ManualSettings,
        ManualProxy = ManualSettings,
        Configured = ManualSettings,
        PACScript = 3
    }
}
