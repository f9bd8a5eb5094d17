namespace Torlalor.UpdateManager.UpdateServiceShared
{
    /// <summary>
    /// The custom commands of the update service (a Windows service takes custom commands 128-255),
    /// also the argument the service is started with after a restart.
    /// </summary>
    public enum ServiceCommands
    {
        CHECK_ALL_UPDATES = 128,
        SILENT_UPDATE = 129,
        UM_RESTART_UI = 130,
        PUSH_CHECK_UPDATES_NOW = 131,
        SELF_UPDATE_SUCCESS = 132,
        SELF_UPDATE_FINISHED = 133,
        SELF_UPDATE_FAILURE = 134,

        /// <summary>A start with no command: OnStart launches no user interface for it.</summary>
        START = 150
    }
}
