using Torlalor.UpdateManager.UpdateModel;

namespace Torlalor.UpdateManager.UpdateProcess.Interfaces
{
    /// <summary>
    /// Writes the record of an update's download and installation for the server logs.
    /// </summary>
    public interface IUpdateManagerInstallationLogs
    {
        void WriteInstallationLogsOnServer(Update update, string productName, bool autoInstall, bool pushInstall = false, bool downloadFailStatus = false);
    }
}
