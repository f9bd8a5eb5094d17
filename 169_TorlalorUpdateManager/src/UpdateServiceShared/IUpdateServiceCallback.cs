namespace Torlalor.UpdateManager.UpdateServiceShared
{
    /// <summary>What the update service asks of the process that hosts it.</summary>
    public interface IUpdateServiceCallback
    {
        /// <summary>The host must restart the service, then hand it the command again.</summary>
        void OnRestartRequired(int command);
    }

    /// <summary>The update service as its Windows-service host drives it.</summary>
    public interface IUpdateService
    {
        void OnStart(string[] args, IUpdateServiceCallback updateServiceCallbackProxy);

        void OnStop();

        void OnCustomCommand(int command);
    }
}
