using System;

namespace Torlalor.UpdateManager.UpdateProcess
{
    /// <summary>
    /// Installs one update through the update service and records the installation.
    /// </summary>
    public interface IUpdateProcessInstaller
    {
        /// <summary>Set to stop waiting for a running product to close.</summary>
        bool Cancel { get; set; }

        event EventHandler<ProductCloseRequiredEventArgs> ProductCloseRequired;
        event EventHandler<EventArgs> ProductRunningDialogCloseRequired;
        event EventHandler<EventArgs> RestartRequired;

        UpdateResult InstallUpdate();

        /// <summary>Starts the Update Manager's update of itself; procId is this process.</summary>
        bool StartSelfUpdate(int procId);

        bool OnSelfUpdateCompleted(string selfUpdateFilenameToDelete, int procId);

        /// <summary>The product version of the update's primary file.</summary>
        string GetProductVersion();

        void WriteInstallationHistory(bool autoInstall);

        void WriteInstallationLogsOnServer(bool autoInstall);
    }
}
