using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Torlalor.UpdateManager.Remoting;
using Torlalor.UpdateManager.UpdateModel;
using Torlalor.UpdateManager.Utilities;

namespace Torlalor.UpdateManager.UpdateService
{
    /// <summary>
    /// The service side of IUpdateInstaller: installs the updates that the Update Manager and the push
    /// manager hand it, and runs the Update Manager's self-update once the process that asked for it
    /// has exited.
    /// </summary>
    public sealed class UpdateInstaller : DisposableMarshalByRefObject, IUpdateInstaller
    {
        internal event EventHandler SelfUpdateInstalling;
        internal event EventHandler SelfUpdateFailed;
        internal event EventHandler SelfUpdateFinished;
        internal event EventHandler<UpdateInstallingEventArgs> UpdateInstalling;
        internal event EventHandler<UpdateInstalledEventArgs> UpdateInstalled;

        /// <summary>Installs the update; UpdateInstalled is raised whether or not it succeeds.</summary>
        public UpdateResult InstallUpdate(Update update, out int returnCode)
        {
            Logger.DefaultInstance.TryLog(this, "UpdateInstaller::InstallUpdate: " + update.Name);
            UpdateInstalling?.Invoke(this, new UpdateInstallingEventArgs(update));
            try
            {
                UpdateResult result = update.Install(out returnCode);
                Logger.DefaultInstance.TryLog(this, "UpdateInstaller::InstallUpdate: " + update.Name + " returned " + result + " (" + returnCode + ")");
                return result;
            }
            catch (Exception ex)
            {
                Logger.DefaultInstance.TryLog(this, ex);
                throw;
            }
            finally
            {
                UpdateInstalled?.Invoke(this, new UpdateInstalledEventArgs(update));
            }
        }

        /// <summary>
        /// Notes the setup file for deletion and installs the self-update on a background thread once
        /// the process procId (the updater; -1 for none) has exited. True when the installation started.
        /// </summary>
        public bool StartSelfUpdate(Update update, int procId)
        {
            try
            {
                string setupFile = Path.Combine(update.LocalDirectory, update.PrimaryFile.FileName);
                Logger.DefaultInstance.TryLog(this, "UpdateInstaller::StartSelfUpdate: " + setupFile + " after process " + procId);
                SelfUpdateInstalling?.Invoke(this, EventArgs.Empty);
                SaveSelfUpdateInstallFilename(setupFile);
                StartThread(delegate { RunSelfUpdate(update, procId); });
                return true;
            }
            catch (Exception ex)
            {
                Logger.DefaultInstance.TryLog(this, ex);
                SelfUpdateFailed?.Invoke(this, EventArgs.Empty);
                return false;
            }
        }

        /// <summary>
        /// Notes the installed self-update's setup file for deletion and, once the process procId has
        /// exited, reports the self-update finished (the service restarts and opens the Update Manager).
        /// </summary>
        public bool OnSelfUpdateCompleted(string selfUpdateFilenameToDelete, int procId)
        {
            try
            {
                Logger.DefaultInstance.TryLog(this, "UpdateInstaller::OnSelfUpdateCompleted: " + selfUpdateFilenameToDelete + " after process " + procId);
                SaveSelfUpdateInstallFilename(selfUpdateFilenameToDelete);
                StartThread(delegate
                {
                    WaitForProcessExit(procId);
                    SelfUpdateFinished?.Invoke(this, EventArgs.Empty);
                });
                return true;
            }
            catch (Exception ex)
            {
                Logger.DefaultInstance.TryLog(this, ex);
                return false;
            }
        }

        public override object InitializeLifetimeService()
        {
            // A null lease keeps the remoted object alive for the lifetime of the host.
            return null;
        }

        private void RunSelfUpdate(Update update, int procId)
        {
            bool succeeded = false;
            try
            {
                WaitForProcessExit(procId);
                int returnCode;
                UpdateResult result = update.Install(out returnCode);
                Logger.DefaultInstance.TryLog(this, "UpdateInstaller::RunSelfUpdate: " + update.Name + " returned " + result + " (" + returnCode + ")");
                succeeded = result == UpdateResult.Success || result == UpdateResult.RebootRequested;
            }
            catch (Exception ex)
            {
                Logger.DefaultInstance.TryLog(this, ex);
            }
            (succeeded ? SelfUpdateFinished : SelfUpdateFailed)?.Invoke(this, EventArgs.Empty);
        }

        private static void SaveSelfUpdateInstallFilename(string fileName)
        {
            Properties.Settings.Default.SelfUpdateInstallFilename = fileName;
            Properties.Settings.Default.Save();
        }

        /// <summary>Runs the work on a background thread; its errors are logged, not thrown.</summary>
        private void StartThread(ThreadStart work)
        {
            Thread thread = new Thread(delegate ()
            {
                try
                {
                    work();
                }
                catch (Exception ex)
                {
                    Logger.DefaultInstance.TryLog(this, ex);
                }
            });
            thread.Name = "SelfUpdate";
            thread.IsBackground = true;
            thread.Start();
        }

        private static void WaitForProcessExit(int procId)
        {
            if (procId <= 0)
            {
                return;
            }
            try
            {
                using (Process process = Process.GetProcessById(procId))
                {
                    process.WaitForExit();
                }
            }
            catch (ArgumentException)
            {
                // The process has already exited.
            }
        }
    }
}
