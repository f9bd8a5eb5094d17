/*
 * Starts and runs the update service. OnStart loads a native zlib library from the 32-bit Program
 * Files folder and checks that three zlib assemblies are loaded. It then connects scheduler,
 * installer and push-manager events to handlers, publishes four objects on an authenticated IPC
 * channel, and starts both schedulers. Scheduler timers lead into two paths. InitateUpdateCheck
 * launches the update UI silently as the active user. InitiatePushCheck gathers installed-product
 * data into JSON files and runs the push manager. Installer events stop and restart both
 * schedulers around installs, and a finished self-update asks the callback proxy to restart the
 * service. OnStop stops the schedulers, saves their settings, unregisters the channel and disposes
 * the owned objects.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels.Ipc;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Reflection;
using System.IO;
using System.Threading;

using Torlalor.UpdateManager.UpdateServiceShared;
using Torlalor.UpdateManager.Utilities;
using Torlalor.UpdateManager.Remoting;
using Torlalor.UpdateManager.PushLib;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using System.Management;
using System.Globalization;
using System.Text.RegularExpressions;
using Torlalor.UpdateManager.UpdateModel;
using Torlalor.UpdateManager.Errors;
using Torlalor.UpdateManager.Unmanaged;
using Microsoft.Win32;


namespace Torlalor.UpdateManager.UpdateService
{
    /// <summary>
    /// Derives from MarshalByRefObject, so remote clients reach this object through a proxy rather
    /// than a copy. The handlers below dereference fields that only OnStart assigns, so OnStart
    /// must run before any scheduler or installer event can arrive.
    /// </summary>
    [Serializable]
    public class UpdateService : MarshalByRefObject, IUpdateService, IDisposable
    {
        #region Init
        /// <summary>
        /// Server channel that OnStart registers. OnStop stops it, unregisters it and sets it to
        /// null, so a second OnStop skips the channel step.
        /// </summary>
        private IpcChannel ipcChannel = null;
        /// <summary>
        /// One installer instance serves two roles: it is marshaled under UpdateInstallerName for
        /// remote clients, and it is passed to PushManager. Its install events stop and restart
        /// both schedulers.
        /// </summary>
        private UpdateInstaller updateInstaller = null;
        /// <summary>
        /// Created, marshaled under UpdateAppName and disposed here; no other member of this class
        /// calls it.
        /// </summary>
        private UpdateApplication updateApp = null;
        /// <summary>
        /// Its three elapsed events all lead to InitateUpdateCheck. Its Delayed flags are pushed
        /// back ten minutes when no user is logged in.
        /// </summary>
        private UpdateScheduler updateScheduler = null;
        /// <summary>
        /// The push-side handlers change its Delay, Frequency and PushAttempts;
        /// FinalProductInstallDetails saves a new Frequency right after setting it.
        /// </summary>
        private PushScheduler pushScheduler = null;
        /// <summary>
        /// Marshaled under UpdateSyncName. FinalProductInstallDetails reads its CurrentlyProcessing
        /// flag before starting another pass.
        /// </summary>
        private PushManager pushManager = null;
        /// <summary>
        /// Read from settings only in FinalProductInstallDetails, to measure the time since the
        /// last installed-software inventory.
        /// </summary>
        private DateTime lastUpdateRunTime;
        /// <summary>
        /// Copied from settings beside lastUpdateRunTime. The inventory runs when the elapsed time
        /// reaches this span, and each run rewrites the stored span to 60 days.
        /// </summary>
        private TimeSpan updateRunFrequency;
        /// <summary>
        /// Assigned in OnStart only after the zlib checks pass. RestartThreadFunction uses it to
        /// request a service restart.
        /// </summary>
        private IUpdateServiceCallback updateServiceCallbackProxy = null;
        /// <summary>
        /// Set by CleanUp so repeated Dispose or finalizer calls do nothing.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UpdateService()
        {
            // Every component field stays null until OnStart runs; OnStop checks for null before
            // using the schedulers and the channel.
            ipcChannel = null;
            updateInstaller = null;
            updateScheduler = null;
            pushScheduler = null;
            pushManager = null;
            updateApp = null;
        }

        /// <summary>
        /// When OnStart method is called, all the setup and initialization is performed.
        /// </summary>
        /// <param name="args"></param>
        /// <param name="updateServiceCallbackProxy"></param>
        public void OnStart(string[] args, IUpdateServiceCallback updateServiceCallbackProxy)
        {
            // Any failure in startup reaches the bare catch at the end, which logs a generic error
            // and rethrows the original exception to the host.
            try
            {
                // The logger opens first so the zlib checks and later steps can log. Flushing each
                // entry keeps the log current if startup throws.
                Logger.DefaultInstance.OpenLogger("ServiceLog.txt");
                Logger.DefaultInstance.FlushEveryEntry = true;

                // The handle stays IntPtr.Zero unless the library file exists under the 32-bit
                // Program Files folder and LoadLibrary returns a handle. With a zero handle the
                // whole setup block is skipped without an error: no channel, no schedulers and no
                // callback are set up.
                IntPtr ptrZlibDll = IntPtr.Zero;
                // Builds the three expected assembly paths from the folder of the executing
                // assembly. IsFileLoaded matches against these full paths as well as their file
                // names.
                string strAssemblyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string strZlibDll64 = Path.Combine(strAssemblyFolder, "zlibwapi64.dll");
                string strZlibDll32 = Path.Combine(strAssemblyFolder, "zlibwapi32.dll");
                string strZlibDll = Path.Combine(strAssemblyFolder, "zlibwapi.dll");

                // Builds the path of the native library that LoadLibrary opens, separate from the
                // three assembly paths above.
                string strZLibDllPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
                strZLibDllPath = Path.Combine(strZLibDllPath, "Torlalor\\UpdateManager\\zlibwapi.dll");

                if (System.IO.File.Exists(strZLibDllPath))
                {
                    ptrZlibDll = DllImports.LoadLibrary(strZLibDllPath);
                }

                if (IntPtr.Zero != ptrZlibDll)
                {
                    // Each of the three names must match a loaded assembly, in this order. The
                    // first one missing logs NOT_LOADED and throws SystemException, which aborts
                    // OnStart through the outer catch before any event is connected. Only the
                    // 64-bit name is passed to DllImports.Start.
                    if (IsFileLoaded(strZlibDll64))
                    {

                        DllImports.Start(strZlibDll64);
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.LOADED) + strZlibDll64);
                    }
                    else
                    {

                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.NOT_LOADED) + strZlibDll64);
                        throw new SystemException();
                    }

                    if (IsFileLoaded(strZlibDll32))
                    {

                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.LOADED) + strZlibDll32);
                    }
                    else
                    {

                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.NOT_LOADED) + strZlibDll32);
                        throw new SystemException();
                    }

                    if (IsFileLoaded(strZlibDll))
                    {

                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.LOADED) + strZlibDll);
                    }
                    else
                    {

                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.NOT_LOADED) + strZlibDll);
                        throw new SystemException();
                    }
                    // Stored only now, so the restart callback exists only when the library checks
                    // have passed.
                    this.updateServiceCallbackProxy = updateServiceCallbackProxy;

                    // All three update-scheduler events go to handlers that call
                    // InitateUpdateCheck. Handlers are attached here, but Start is called only at
                    // the end of OnStart, after settings load, channel registration and any
                    // command argument.
                    updateScheduler = new UpdateScheduler();
                    updateScheduler.ScheduleElapsed += new EventHandler(UpdateSchedulerOnScheduleElapsed);
                    updateScheduler.RestartScheduleElapsed += new EventHandler(UpdateSchedulerOnScheduleRestartElapsed);
                    updateScheduler.AppRunningScheduleElapsed += new EventHandler(updateScheduler_AppRunningScheduleElapsed);

                    // The push scheduler's single event leads to FinalProductInstallDetails
                    // through InitiatePushCheck.
                    pushScheduler = new PushScheduler();
                    pushScheduler.ScheduleElapsed += new EventHandler(PushSchedulerOnScheduleElapsed);

                    updateApp = new UpdateApplication();

                    // The two self-update events stop the schedulers and trigger a restart; the
                    // ordinary install events stop both schedulers and then start them again.
                    updateInstaller = new UpdateInstaller();
                    updateInstaller.SelfUpdateInstalling += new EventHandler(UpdateInstallerOnSelfUpdateInstalling);
                    updateInstaller.SelfUpdateFailed += new EventHandler(updateInstaller_SelfUpdateFailed);
                    updateInstaller.UpdateInstalling += new EventHandler<UpdateInstallingEventArgs>(UpdateInstallerOnUpdateInstalling);
                    updateInstaller.UpdateInstalled += new EventHandler<UpdateInstalledEventArgs>(UpdateInstallerOnUpdateInstalled);
                    updateInstaller.SelfUpdateFinished += new EventHandler(UpdateInstallerOnSelfUpdateFinished);

                    // PushManager receives the same installer that is marshaled later, so pushes
                    // and remote clients share one installer.
                    pushManager = new PushManager(updateInstaller);

                    // Initialize runs before the push handlers are attached, so nothing it raises
                    // during initialization reaches this class.
                    pushManager.Initialize();
                    pushManager.PusAppLaunchRequested += new EventHandler(OnPushAppLaunchRequested);
                    pushManager.PushDelayRequested += new EventHandler<PushDelayRequestedEventArgs>(OnPushDelayRequested);
                    pushManager.PushAttemptFail += new EventHandler(pushManager_PushAttemptFail);

                    // On a first run the old settings are converted; a failed conversion is logged
                    // and startup continues. The FirstRun flag is not changed here.
                    if (Properties.Settings.Default.FirstRun)
                    {
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.CONVERTSETTINGS));
                        try
                        {
                            UpdateServiceSettingsConverter converter = new UpdateServiceSettingsConverter();
                            converter.ConvertSettings();
                        }
                        catch (Exception ex)
                        {
                            Logger.DefaultInstance.TryLog(this, ex);
                            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.COULDNOT_CONVERTSETTINGS));
                        }
                    }

                    else
                    {
                        //If the doUMLaunch flag was early set for launching the update manager 'User Interface' after the service restart
                        //as part of self-update, do it once the service starts. And revert back the flag to the 'default' state. 
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.RUNFIRSTTIME));
                        // On later runs a command-line argument decides whether the UI is
                        // launched. Any first argument other than 150 launches the update UI in
                        // the active user's session with an empty argument string and clears
                        // UMLaunchRequired. With 150 the flag is left unchanged. For example, args
                        // {"2"} launches the UI, and args {"150"} does nothing here.
                        if (args.Length > 0)
                        {
                            // The same first argument is parsed again further down and passed to
                            // OnCustomCommand, so this launch happens in addition to that command.
                            if (150 != Convert.ToInt32(args[0]))
                            {
                                string tempArgsString = string.Empty;
                                ProcessSpawner.SpawnProcessAsActiveUser(Path.Combine(UpdateManagerConstants.ApplicationBase, UpdateManagerConstants.UpdateManagerFileName), tempArgsString);
                                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.FIRENUM));
                                Properties.Settings.Default.UMLaunchRequired = false;
                            }
                        }
                        else if (Properties.Settings.Default.UMLaunchRequired && RemotingProvider.IsServiceRunning())
                        {
                            // With no arguments, the UI is launched once only if a launch was
                            // requested and RemotingProvider reports the service as running. The
                            // request flag is then cleared.
                            string tempArgsString = string.Empty;
                            ProcessSpawner.SpawnProcessAsActiveUser(Path.Combine(UpdateManagerConstants.ApplicationBase, UpdateManagerConstants.UpdateManagerFileName), tempArgsString);
                            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.FIRENUM));
                            Properties.Settings.Default.UMLaunchRequired = false;
                        }
                        else
                        {
                            // Clearing the flag on this path stops a stale launch request from
                            // firing at a later start.
                            Properties.Settings.Default.UMLaunchRequired = false;
                        }
                    }
                    // Settings load before remoting registration, so schedulers reached through
                    // the channel already hold their saved configuration.
                    updateScheduler.LoadSettings();
                    pushScheduler.LoadSettings();

                    try
                    {
                        // Channel name and port name must match what clients use to connect. The
                        // security values come from RemotingConstants.
                        Hashtable ipcProperties = new Hashtable();
                        ipcProperties["name"] = RemotingConstants.ServiceChannelName;
                        ipcProperties["portName"] = RemotingConstants.ServicePortName;

                        ipcProperties["secure"] = RemotingConstants.UseSecureChannels;
                        ipcProperties["protectionLevel"] = RemotingConstants.ProtectionLevel;
                        // Translating the well-known Authenticated Users SID gives the account
                        // name in the system's own language, which is what authorizedGroup
                        // expects.
                        SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null);
                        NTAccount user = sid.Translate(typeof(NTAccount)) as NTAccount;
                        ipcProperties["authorizedGroup"] = user.Value;

                        // TypeFilterLevel.Low limits what the binary formatter will deserialize
                        // from clients to the basic remoting types.
                        BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
                        serverProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;

                        // No client sink provider is passed, because the service only listens on
                        // this channel. Passing false to RegisterChannel turns off ensureSecurity
                        // at registration.
                        ipcChannel = new IpcChannel(ipcProperties, null, serverProvider);
                        ChannelServices.RegisterChannel(ipcChannel, false);
                    }
                    catch (System.Security.SecurityException ex)
                    {
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.IPCREGERROR));
                        Logger.DefaultInstance.TryLog(this, ex);
                        // Logged, then rethrown, so the outer catch logs the generic error too and
                        // startup fails.
                        throw ex;
                    }

                    try
                    {
                        // Register AppRemoting objects for remote procedure calls
                        RemotingServices.Marshal(updateInstaller, RemotingConstants.UpdateInstallerName);
                        // Clients look up the published objects by these names, so changing a name
                        // constant breaks the connection for the matching clients.
                        RemotingServices.Marshal(updateScheduler, RemotingConstants.UpdateSchedulerName);
                        RemotingServices.Marshal(pushManager, RemotingConstants.UpdateSyncName);
                        RemotingServices.Marshal(updateApp, RemotingConstants.UpdateAppName);
                    }
                    catch (RemotingException ex)
                    {
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.MARSHALERROR));
                        Logger.DefaultInstance.TryLog(this, ex);
                        throw ex;
                    }
                    catch (System.Security.SecurityException ex)
                    {
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.MARSHALERROR));
                        Logger.DefaultInstance.TryLog(this, ex);
                        throw ex;
                    }

                    try
                    {
                        // Failures in the folder-permission step are only logged; startup goes on
                        // without them.
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.CREATEUMDB));

                        // Grants Modify to Authenticated Users so processes running as the
                        // logged-in user can write into the folder tree.
                        NTAccount user = new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null).Translate(typeof(NTAccount)) as NTAccount;

                        FileSystemAccessRule rule = new FileSystemAccessRule(user.Value, FileSystemRights.Modify, AccessControlType.Allow);

                        // The rule is applied to the parent of DownloadDirectory, which is the top
                        // of the tree that gets the Modify grant.
                        DirectoryInfo updateManagerParentDirectoryInfo = new DirectoryInfo(UpdateManagerConstants.DownloadDirectory);
                        DirectoryInfo directory = updateManagerParentDirectoryInfo.Parent;
                        // A new ACL holding only this rule is used for directories created here.
                        DirectorySecurity dirAcl = new DirectorySecurity();
                        dirAcl.AddAccessRule(rule);

                        // If the parent is missing, both directories are created with the rule.
                        // Otherwise a missing download folder is created, and the existing tree
                        // gets the rule added recursively to every folder and file through
                        // AddDirectorySecurity.
                        if (!directory.Exists)
                        {
                            directory.Create(dirAcl);
                            updateManagerParentDirectoryInfo.Create(dirAcl);
                        }
                        else
                        {
                            if (!updateManagerParentDirectoryInfo.Exists)
                            {
                                updateManagerParentDirectoryInfo.Create(dirAcl);
                            }
                            AddDirectorySecurity(directory, rule);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.UMDBERROR));
                        Logger.DefaultInstance.TryLog(this, ex);
                    }

                    // is there an existing command argument
                    if (args.Length > 0)
                    {
                        // parse our args and pass that value back to our IUpdateService
                        try
                        {
                            // The integer is cast to ServiceCommands. A non-numeric argument is
                            // logged as NOTINT32, and a value outside the Int32 range is logged as
                            // INVALIDCMD; neither stops startup.
                            OnCustomCommand(Convert.ToInt32(args[0]));
                        }
                        catch (FormatException ex)
                        {
                            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.NOTINT32));
                            Logger.DefaultInstance.TryLog(this, ex);
                        }
                        catch (OverflowException ex)
                        {
                            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.INVALIDCMD));
                            Logger.DefaultInstance.TryLog(this, ex);
                        }

                    }
                    // The schedulers start last, once the channel, the folders and any startup
                    // command are done.
                    updateScheduler.Start();
                    pushScheduler.Start();
                }

            }
            catch
            {
                // Logs the generic error and rethrows without replacing the exception, so the host
                // sees the original stack trace.
                Logger.DefaultInstance.TryLog(this, "UpdateService.cs -- OnStart() -- Error: " + LogMessages.GetLogMessage(LogMessages.UMLogs.GENERAL_ERROR));
                throw;
            }
        }


        /// <summary>
        ///  We have to traverse through each sub folder and file and update the access control to modify.Only then settings will be created properly.
        /// </summary>
        /// <param name="directoryInfo"></param>
        /// <param name="rule"></param>
        private void AddDirectorySecurity(DirectoryInfo directoryInfo, FileSystemAccessRule rule)
        {
            // Each recursion level has its own catch. A failure inside one directory stops the
            // remaining files and subfolders of that directory, but the caller's loop goes on with
            // its next sibling.
            try
            {
                //UpdateManager Main Folder Acl
                System.Security.AccessControl.DirectorySecurity directoryUmAcl = directoryInfo.GetAccessControl();
                // AddAccessRule adds to the ACL read from disk instead of replacing it, so the
                // inherited and existing rules stay in place.
                directoryUmAcl.AddAccessRule(rule);
                directoryInfo.SetAccessControl(directoryUmAcl);

                // Files get the rule one by one before descending, so a directory's own files are
                // handled before its subfolders.
                foreach (FileInfo fileInfo in directoryInfo.GetFiles())
                {
                    System.Security.AccessControl.FileSecurity fileAcl = fileInfo.GetAccessControl();
                    fileAcl.AddAccessRule(rule);
                    fileInfo.SetAccessControl(fileAcl);
                }
                foreach (DirectoryInfo subDir in directoryInfo.GetDirectories())
                {
                    AddDirectorySecurity(subDir, rule);
                }
            }
            catch (FileNotFoundException ex)
            {
                // FileNotFoundException derives from IOException, so it must come before the
                // IOException catch to get its own message.
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.UMDBOWNERACCESSERROR) + ex);
            }
            catch (IOException ex)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.UMDBACCESSERROR) + ex);
            }
            catch (Exception ex)
            {
                // Any other failure, such as a denied ACL change, is logged with the access-error
                // message and the recursion at this level ends.
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.UMDBACCESSERROR) + ex);
            }
        }



        /// <summary>
        /// Called when OnStop is to be performed.
        /// </summary>
        public void OnStop()
        {
            // Safe to call after an OnStart that skipped setup: each step checks for null first.
            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.ONSTOP));

            // stop the scheduler (stops/abort the timer thread); none is there when OnStart skipped the setup
            if (null != updateScheduler && null != pushScheduler)
            {
                // Stopping comes before saving, so the saved settings reflect the final scheduler
                // state.
                updateScheduler.Stop();
                pushScheduler.Stop();

                updateScheduler.SaveSettings();
                pushScheduler.SaveSettings();
            }

            // close the IPC connection for ui clients to connect
            try
            {
                if (null != ipcChannel)
                {
                    // StopListening comes before UnregisterChannel. A RemotingException from
                    // either step is ignored, so shutdown continues.
                    ipcChannel.StopListening(null);
                    ChannelServices.UnregisterChannel(ipcChannel);
                    ipcChannel = null;
                }
            }
            catch (RemotingException)
            {
            }

            // These two fields are cleared before Dispose, so CleanUp disposes only the components
            // whose fields are still set.
            updateScheduler = null;
            updateInstaller = null;

            // The logger closes before Dispose; CleanUp does not log.
            Logger.DefaultInstance.CloseLogger();

            // release resources
            this.Dispose();
        }

        /// <summary>
        /// called only when a custom serive command occurs
        /// </summary>
        /// <param name="command"></param>
        public void OnCustomCommand(int command)
        {
            // Public entry point. A number with no matching case is only logged by the private
            // overload.
            OnCustomCommand((ServiceCommands)command);
        }

        /// <summary>
        /// In prior initialization values were assigned to the objects when param being passed in as integer.
        /// The integer parameter is being passed in as enum type 'ServiceCommand'. This is done to make sure 
        /// that the individual command values don't crash with other integer values inadvertently.
        /// </summary>
        /// <param name="command"></param>
        private void OnCustomCommand(ServiceCommands command)
        {
            // Logs the command number with the invariant culture before dispatch, including
            // unknown values.
            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.SVCCMD) + Convert.ToInt32(command, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            // These cases build the UI path from the AppDomain base directory; other launch paths
            // in this class use ApplicationBase.
            DirectoryInfo applicationBaseInfo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            switch (command)
            {
                // Runs the same mutex-guarded silent launch as the scheduler events.
                case ServiceCommands.CHECK_ALL_UPDATES:
                    {
                        InitateUpdateCheck();
                        break;
                    }
                case ServiceCommands.SILENT_UPDATE:
                    {
                        // Launches the UI directly with the silent-check arguments, without the
                        // mutex probe that InitateUpdateCheck uses.
                        ProcessSpawner.SpawnProcessAsActiveUser(applicationBaseInfo.FullName + "\\" + UpdateManagerConstants.UpdateManagerFileName, UpdateManagerConstants.SilentCheckArguments);
                        break;
                    }
                case ServiceCommands.UM_RESTART_UI:
                    {
                        // Sent through the restart callback after a self-update finishes. The
                        // leftover installer file is cleaned up first, then the UI starts with
                        // CheckNowPrevious.
                        CheckAndDeleteSelfUpdateInstallFileIfAny();
                        ProcessSpawner.SpawnProcessAsActiveUser(applicationBaseInfo.FullName + "\\" + UpdateManagerConstants.UpdateManagerFileName, UpdateManagerConstants.CheckNowPrevious);
                        break;
                    }
                case ServiceCommands.PUSH_CHECK_UPDATES_NOW:
                    {
                        // Same path as the push scheduler's elapsed event.
                        InitiatePushCheck();
                        break;
                    }
                case ServiceCommands.SELF_UPDATE_SUCCESS:
                    {
                        CheckAndDeleteSelfUpdateInstallFileIfAny();
                        // A positive spawn result is logged as an error code. Zero or negative
                        // results, including -999, are logged as success.
                        int i = ProcessSpawner.SpawnProcessAsActiveUser(applicationBaseInfo.FullName + "\\" + UpdateManagerConstants.UpdateManagerFileName, UpdateManagerConstants.SelfUpdateSuccess);
                        if (i > 0)   {
                            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.RESULTCODE) + i.ToString());
                        }
                        else
                        {
                            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.SELFUPDATESUCCESSFUL));
                        }
                        break;
                    }
                case ServiceCommands.SELF_UPDATE_FINISHED:
                    {
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.SELFUPDATESTARTED));
                        // Only cleans up the installer file and its folder; no UI launch.
                        CheckAndDeleteSelfUpdateInstallFileIfAny();
                        break;
                    }
                case ServiceCommands.SELF_UPDATE_FAILURE:
                    {
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.SELFUPDATEFAILED));
                        // Launches the UI with the failure arguments. It uses the same
                        // positive-equals-error rule for the result code as the success case.
                        int i = ProcessSpawner.SpawnProcessAsActiveUser(applicationBaseInfo.FullName + "\\" + UpdateManagerConstants.UpdateManagerFileName, UpdateManagerConstants.SelfUpdateFailure);
                        if (i > 0)
                        {
                            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.FAILURERESULTCODE) + i.ToString());
                        }
                        else
                        {
                            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.UMFAILURESUCCESS));
                        }
                        break;
                    }
                case ServiceCommands.START:
                    {
                        // START only logs that no command was given.
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.NOCMD));
                        break;
                    }
            }
        }

        /// <summary>
        /// Removes the downloaded self-update installer. It reads UpdateLocation and
        /// DownloadLocation from the settings XML. Unless the location is Local and the download
        /// folder is on a local drive, it waits for running setup processes and deletes the
        /// installer file and its folder. The stored installer filename is then cleared and saved.
        /// Any exception along the way is logged and ends the method before that reset.
        /// </summary>
        private void CheckAndDeleteSelfUpdateInstallFileIfAny()
        {
            try
            {
                string downloadPath = null;
                bool isNetworkLocation = false;
                XmlDocument xmlDoc = new XmlDocument();
                // When the settings file is missing, downloadPath stays null and isNetworkLocation
                // stays false, so the non-Local test below is true and deletion still happens.
                if (File.Exists(Path.Combine(UpdateManagerConstants.SettingsFolder, UpdateManagerConstants.Update_Manager_SettingsFile)))
                {
                    xmlDoc.Load(Path.Combine(UpdateManagerConstants.SettingsFolder, UpdateManagerConstants.Update_Manager_SettingsFile));

                    // Absolute XPath, so the root element must be named UpdateManagerSettings or
                    // both lookups return null.
                    XmlNode downloadNode = xmlDoc.DocumentElement.SelectSingleNode("/UpdateManagerSettings/UpdateLocation");
                    if (downloadNode != null)
                    {
                        downloadPath = downloadNode.InnerText;
                    }
                    XmlNode downloadLocation = xmlDoc.DocumentElement.SelectSingleNode("/UpdateManagerSettings/DownloadLocation");
                    if (downloadLocation != null)
                    {
                        string downmloadLocationPath = null;
                        downmloadLocationPath = downloadLocation.InnerText;
                        if (!string.IsNullOrEmpty(downmloadLocationPath))
                        {
                            // A UNC path beginning with two backslashes counts as a network
                            // location without a drive lookup.
                            if(downmloadLocationPath.StartsWith(@"\\"))
                            {
                                isNetworkLocation = true;
                            }
                            else
                            {
                                // Otherwise the path's root drive is checked; a mapped network
                                // drive also counts as a network location.
                                DirectoryInfo downmloadLocationInfo = new DirectoryInfo(downmloadLocationPath);
                                DriveInfo driveinfo = new DriveInfo(downmloadLocationInfo.Root.FullName);

                                if (DriveType.Network == driveinfo.DriveType)
                                {
                                    isNetworkLocation = true;
                                }
                            }                            
                        }                        
                    }
                }
                //If download path is via internet, delete the self update setup file 
                if (!(UpdateLocation.Local.ToString() == downloadPath) || isNetworkLocation)
                {
                    // Builds the process name from the stored path. For example, "C:\dl\setup.msi"
                    // becomes "C:\dl\setup" once ".msi" is removed. Cutting through the last
                    // backslash then leaves "setup", the extension-free form that
                    // GetProcessesByName expects.
                    string trimmedSetupFile = Properties.Settings.Default.SelfUpdateInstallFilename.Replace(@".msi", String.Empty);
                    trimmedSetupFile = trimmedSetupFile.Remove(0, trimmedSetupFile.LastIndexOf('\\') + 1);
                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.UMPROCESSNAME) + trimmedSetupFile);            

                    // WaitForExit has no timeout, so the service thread blocks until each matching
                    // setup process ends.
                    foreach (Process setupProcess in Process.GetProcessesByName(trimmedSetupFile))
                    {
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.WAITINGPROCESSID));
                        setupProcess.WaitForExit();
                    }
                    Logger.DefaultInstance.TryLog(this,LogMessages.GetLogMessage(LogMessages.UMLogs.SETUPPROCESSEXIT));
                    // The folder is deleted without recursion, so it goes away only once the file
                    // is gone and nothing else is in it.
                    FileInfo fileInfo = new FileInfo(Properties.Settings.Default.SelfUpdateInstallFilename);
                    DirectoryInfo directoryInfor = fileInfo.Directory;
                    // Tries once, waits two seconds, then tries a second time. A second failure is
                    // only logged.
                    try
                    {
                        fileInfo.Delete();
                        directoryInfor.Delete();
                    }
                    catch
                    {

                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.DELETEFILE));
                        Thread.Sleep(2000);
                        try
                        {
                            fileInfo.Delete();
                            directoryInfor.Delete();
                        }
                        catch
                        {
                            Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.REMOVE_DIRECTORY));
                        }
                    }
                }
                if (xmlDoc != null)
                {
                    xmlDoc = null;
                }
                // Runs whether or not the deletion succeeded, so a later call will not try to
                // delete the same file again.
                Properties.Settings.Default.SelfUpdateInstallFilename = string.Empty;
                Properties.Settings.Default.Save();
            }
            catch (Exception ex)
            {
                Logger.DefaultInstance.TryLog(this, ex);
            }

        }

        /// <summary>
        /// Called when update scheduler time elapses. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateSchedulerOnScheduleElapsed(object sender, EventArgs e)
        {
            // All three update-scheduler triggers share one handler body. An exception from
            // InitateUpdateCheck is rethrown to the scheduler that raised the event.
            InitateUpdateCheck();
        }

        /// <summary>
        /// Called when update scheduler time elapses. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateSchedulerOnScheduleRestartElapsed(object sender, EventArgs e)
        {
            InitateUpdateCheck();
        }

        /// <summary>
        /// Called when update scheduler time elapses. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void updateScheduler_AppRunningScheduleElapsed(object sender, EventArgs e)
        {
            InitateUpdateCheck();
        }

        /// <summary>
        /// Called when push scheduler time elapses.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PushSchedulerOnScheduleElapsed(object sender, EventArgs e)
        {
            // The push scheduler's tick runs the full data-collection and push pass.
            InitiatePushCheck();
        }

        /// <summary>
        /// Called when OnAppLaunchRequested has been requested by update service.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPushAppLaunchRequested(object sender, EventArgs e)
        {
            // Starts the push app in the active user's session. A positive result logs and throws
            // PushUINotRunningErrorException(-1). The -999 result first sets the push delay from
            // PushSchedulerDelayTime, then throws NoActiveUserException. If that happens during
            // pushManager.Process, the catch in FinalProductInstallDetails then sets the delay to
            // ten minutes. Any other result returns after a one-second pause.
            int result = ProcessSpawner.SpawnProcessAsActiveUser(UpdateManagerConstants.ApplicationBase + "\\" + UpdateManagerConstants.PushAppFilename, UpdateManagerConstants.PushAppArguments);
            if (result > 0)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.PUSHAPPRESULT));
                throw new PushUINotRunningErrorException(-1);
            }
            else if (result == -999) // No Active User Logged In
            {
                pushScheduler.Delay = TimeSpan.FromMinutes(PushManager.PushSchedulerDelayTime);
                throw new NoActiveUserException(UpdateManagerConstants.NoActiveUserMessage);
            }
            else
            {
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Called when OnPushDelayRequested has been requested by update service.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnPushDelayRequested(object sender, PushDelayRequestedEventArgs args)
        {
            // The push manager sets the next push delay directly through this event.
            pushScheduler.Delay = args.Delay;
        }

        void pushManager_PushAttemptFail(object sender, EventArgs e)
        {
            // Counts failed attempts in a cycle of 0, 1, 2 and back to 0: a failure at 2 resets
            // the count instead of raising it to 3.
            if (pushScheduler.PushAttempts < 2)
            {
                pushScheduler.PushAttempts++;
            }
            else
            {
                pushScheduler.PushAttempts = 0;
            }
        }

        /// <summary>
        /// Called when update installer is installing update and fails. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void updateInstaller_SelfUpdateFailed(object sender, EventArgs e)
        {
            // call onCustomCommand
            OnCustomCommand(ServiceCommands.SELF_UPDATE_FAILURE);

            // restart scheduler now
            updateScheduler.Start();
            // After the failure is reported to the UI, both schedulers resume, since the
            // self-update start had stopped them.
            pushScheduler.Start();
        }

        /// <summary>
        /// Called when installer is installing self-update. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void UpdateInstallerOnSelfUpdateInstalling(object sender, EventArgs e)
        {
            // Both schedulers stop while a self-update installs, so no check or push runs in the
            // middle of it.
            updateScheduler.Stop();
            pushScheduler.Stop();
        }

        /// <summary>
        /// Called when installer has installed update. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void UpdateInstallerOnUpdateInstalled(object sender, UpdateInstalledEventArgs e)
        {
            // The ordinary update path: the installing event stops both schedulers, and this
            // handler starts them again.
            updateScheduler.Start();
            pushScheduler.Start();
        }

        /// <summary>
        /// Called when installer has finished the self-update. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void UpdateInstallerOnSelfUpdateFinished(object sender, EventArgs e)
        {
            // command to run once the service has been restarted
            int restartCommand = (int)ServiceCommands.UM_RESTART_UI;

            // notify the callback on a background thread that a restart is required
            Thread restartThread = new Thread(new ParameterizedThreadStart(RestartThreadFunction));
            // The callback runs on its own thread, so the installer's event handler returns at
            // once. As a background thread it does not keep the process alive.
            restartThread.Name = "PerformSelfUpdate";
            restartThread.IsBackground = true;
            restartThread.Start(restartCommand);
        }

        /// <summary>
        /// Called when installer is installing update. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void UpdateInstallerOnUpdateInstalling(object sender, UpdateInstallingEventArgs e)
        {
            // Mirrors UpdateInstallerOnUpdateInstalled, which restarts the schedulers afterwards.
            updateScheduler.Stop();
            pushScheduler.Stop();
        }

        /// <summary>
        /// The thread function that asks the callback to restart the service with the given command. 
        /// </summary>
        /// <param name="state"></param>
        private void RestartThreadFunction(object state)
        {
            try
            {
                // The command number is boxed through ParameterizedThreadStart. A failed callback,
                // or a null proxy when OnStart skipped setup, is logged and not rethrown, since
                // this thread has no caller.
                this.updateServiceCallbackProxy.OnRestartRequired((int)state);
            }
            catch (Exception ex)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.SELFRESTARTCMD));
                Logger.DefaultInstance.TryLog(this, ex);
            }
        }

        /// <summary>
        /// Uses the named mutex only as a probe. createdNew is true when no other handle with that
        /// name exists. The handle is closed right after the check, before the spawn, so the
        /// service itself does not hold the name open.
        /// </summary>
        private void InitateUpdateCheck()
        {
            try
            {
                bool firstInstance = false;
                using (System.Threading.Mutex mtx = new System.Threading.Mutex(true, UpdateManagerConstants.UpdateManagerMutexString, out firstInstance))
                {
                    if (!firstInstance)
                    {
                        Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(LogMessages.UMLogs.ISEXIST));
                    }
                }
                if (firstInstance)
                {
                    // A positive result is logged. The -999 result pushes back every delayed
                    // notification the scheduler has pending by ten minutes. Other results need no
                    // action.
                    int tempSpawnResult = ProcessSpawner.SpawnProcessAsActiveUser(UpdateManagerConstants.ApplicationBase + @"\" + UpdateManagerConstants.UpdateManagerFileName, UpdateManagerConstants.SilentCheckArguments);
                    if (tempSpawnResult > 0)
                    {
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.ERROR) + tempSpawnResult.ToString());
                    }
                    else if (tempSpawnResult == -999)
                    {
                        if (updateScheduler.Delayed)
                        {
                            updateScheduler.DelayNotification(TimeSpan.FromMinutes(10));
                        }
                        if (updateScheduler.RestartDelayed)
                        {
                            updateScheduler.RestartDelayNotification(TimeSpan.FromMinutes(10));
                        }
                        if (updateScheduler.AppRunningDelayed)
                        {
                            updateScheduler.AppRunningDelayNotification(TimeSpan.FromMinutes(10));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.ERRORONSPAWN));
                Logger.DefaultInstance.TryLog(this, ex);
                // Logged here, then rethrown to the scheduler or command that started the check.
                throw;
            }
        }

        /// <summary>
        /// Builds a map from product key to "packageCode,date". It matches WMI installed-software
        /// records against the support file, fills gaps from the Uninstall registry entries, then
        /// writes one JSON record per product. Only ManagementException is caught here; other
        /// failures reach FinalProductInstallDetails, which resets the run time.
        /// </summary>
        private static void PerformTorlalorUpgradeSilently()
        {
            Dictionary<string, string> appNames = Databasedetaills();
            string name = "TorlalorUpgradeAssistant";
            Dictionary<string, string> installedprograms = new Dictionary<string, string>();
            Dictionary<string, string> nextlist = new Dictionary<string, string>();
            try
            {
                // The namespace path is formed by appending the name string to the site prefix.
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("root\\SMS\\Site_GUD" + name,
                   "SELECT * FROM SMS_InstalledSoftware");
                foreach (ManagementObject managementObject in searcher.Get())
                {
                    string DisplayName = managementObject["ProductName"] as string;
                    // Display names are upper-cased with spaces removed before matching, so
                    // matching ignores case and spacing.
                    DisplayName = DisplayName.Replace(" ", "").ToUpper();
                    string PackageCode = managementObject["PackageCode"] as string;
                    string pcpackagecode = managementObject["InstallDate"] as string;
                    string pcinstalldate;
                    try
                    {
                        // An eight-digit year-month-day value is reformatted to month/day/year.
                        pcinstalldate = DateTime.ParseExact(pcpackagecode, "yyyyMMdd", CultureInfo.InvariantCulture).ToString("MM/dd/yyyy");
                    }
                    catch (Exception ex)
                    {
                        Logger.DefaultInstance.TryLog(null, "PerformTorlalorUpgradeSilently -- Installdate not available therefore Assigning installdate as Today's date");
                        Logger.DefaultInstance.TryLog(null, ex);
                        // On a failed parse the raw value is kept. If that value is null,
                        // messagepackage ends with a bare comma, and JSONCreater then writes
                        // today's date.
                        pcinstalldate = pcpackagecode;
                    }
                    // The "code,date" form is split on the comma by JSONCreater, which reads the
                    // first two fields.
                    string messagepackage = PackageCode + "," + pcinstalldate;
                    DisplayName = minimumSubstringvaluereducer(DisplayName);
                    foreach (KeyValuePair<string, string> value1 in appNames)
                    {
                        string appcode = value1.Key;
                        // The normalised name only needs to appear inside the support entry's
                        // check name. The first matching entry wins through the break, and an
                        // empty name would match the first entry.
                        if (value1.Value.ToUpper().Contains(DisplayName))
                        {
                            try
                            {
                                // Upgrade-assistant matches use a fixed key instead of the support
                                // file's code, with a 64-suffixed key on a 64-bit OS.
                                if (DisplayName.Contains("TORLALORUPGRADEASSISTANT"))
                                {
                                    if (Environment.Is64BitOperatingSystem)
                                    {
                                        installedprograms.Add("TorlalorUpgradeAssistant64", messagepackage.ToString());
                                    }
                                    else
                                    {
                                        installedprograms.Add("TorlalorUpgradeAssistant", messagepackage.ToString());
                                    }
                                }
                                else
                                {
                                    // A duplicate key makes Add throw. The catch logs it and skips
                                    // the break, so the loop goes on to later support entries.
                                    installedprograms.Add(appcode.ToString(), messagepackage.ToString());
                                }
                                break;
                            }
                            catch (Exception ex)
                            {
                                Logger.DefaultInstance.TryLog(null, "PerformTorlalorUpgradeSilently -- Entry already added");
                                Logger.DefaultInstance.TryLog(null, ex);
                            }
                        }
                    }
                }
                // nextlist receives the support entries that no WMI record matched; only these are
                // checked against the registry.
                nextlist = ProductNotListedInConfigfile(appNames, installedprograms, nextlist);
                // The return value is not used; the registry matches are added straight into
                // installedprograms.
                newItemfilnalsettupFile(AutodetecInstalled64bitvalues(), installedprograms, nextlist);
                JSONCreater(installedprograms);
            }
            catch (ManagementException ex)
            {
                Logger.DefaultInstance.TryLog(null, "UpdateService.cs -- PerformTorlalorUpgradeSilently() -- Error: ");
                Logger.DefaultInstance.TryLog(null, ex);
            }
        }



        /// <summary>
        /// Reads the support file as a stream. For each supportedApps element it maps the
        /// ProductName attribute to the content of the next remoteCheckName element, with spaces
        /// removed. A missing file, or a duplicate ProductName that makes Add throw, is logged, and
        /// whatever was collected so far is returned.
        /// </summary>
        private static Dictionary<string, string> Databasedetaills()
        {
            Dictionary<string, string> appname = new Dictionary<string, string>();
            try
            {
                using (XmlReader reader = XmlReader.Create(Path.Combine(UpdateManagerConstants.SettingsFolder, UpdateManagerConstants.Update_Manager_SupportFile)))
                {
                    while (reader.Read())
                    {

                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "supportedApps")
                        {
                            string appID = reader.GetAttribute("ProductName");
                            reader.ReadToFollowing("remoteCheckName");
                            string remoteCheckName = reader.ReadElementContentAsString().Replace(" ", "");
                            appname.Add(appID, remoteCheckName);
                        }
                    }
                }
                return appname;
            }
            catch (Exception ex)
            {
                Logger.DefaultInstance.TryLog(null, "Database Update_Manager_support.xml not found or Databasedetails not able to read" + UpdateManagerConstants.Update_Manager_SupportFile);
                Logger.DefaultInstance.TryLog(null, ex);
                return appname;
            }
        }
        /// <summary>
        /// Maps a normalised display name to the token used for matching. Names containing either
        /// of the first two markers lose the "DRIVER" substring; names containing one of the later
        /// markers are collapsed to a fixed token. Any other name is returned unchanged.
        /// </summary>
        private static string minimumSubstringvaluereducer(string DisplayName)
        {
            if (DisplayName.Contains("TORLALORUPGRADEASSISTANT") || DisplayName.Contains("TORLALORBINARIESVALIDATOR"))
            {
                DisplayName = DisplayName.Replace("DRIVER", "");
            }
            else if (DisplayName.Contains("TORLALORUPGRADEASSISTANT"))
            {
                DisplayName = "TORLALORUPGRADEASSISTANT";
            }
            else if (DisplayName.Contains("IXSCRL"))
            {
                DisplayName = "IXSCRL";
            }
            else if (DisplayName.Contains("INSITEX"))
            {
                DisplayName = "INSITEIX";
            }
            return DisplayName;
        }




        /// <summary>
        /// For each registry entry, searches the unmatched support entries for a check name
        /// containing the entry's normalised key. It adds the support key with the registry value
        /// and stops at the first successful add. A key that is already present makes the scan
        /// continue instead of stopping.
        /// </summary>
        private static Dictionary<string, string> newItemfilnalsettupFile(Dictionary<string, string> installedInAssistant, Dictionary<string, string> installedprograms, Dictionary<string, string> nextlist)
        {
            foreach (KeyValuePair<string, string> value1 in installedInAssistant)
            {
                string DisplayName = value1.Key.ToUpper().Replace(" ", "");
                string PackageCode = value1.Value;
                foreach (KeyValuePair<string, string> entry in nextlist)
                {
                    string appcode = entry.Key;
                    if (entry.Value.ToUpper().Contains(DisplayName))
                    {
                        try
                        {
                            if (!installedprograms.ContainsKey(appcode))
                            {
                                installedprograms.Add(appcode.ToString(), PackageCode.ToString());
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.DefaultInstance.TryLog(null, "PerformTorlalorUpgradeSilently -- Entry already added");
                            Logger.DefaultInstance.TryLog(null, ex);
                        }
                    }
                }
            }
            return installedprograms;
        }


        /// <summary>
        /// Returns the support entries whose key was not matched. For example, support {A:"X",
        /// B:"Y"} with installed {A:...} gives {B:"Y"}. The values stay the support file's check
        /// names, which newItemfilnalsettupFile searches in.
        /// </summary>
        private static Dictionary<string, string> ProductNotListedInConfigfile(Dictionary<string, string> installedInAssistant, Dictionary<string, string> installedprograms, Dictionary<string, string> nextlist)
        {
            foreach (KeyValuePair<string, string> value1 in installedInAssistant)
            {
                string appcode = value1.Key;
                string PackageCode = value1.Value;
                if (!installedprograms.ContainsKey(appcode))
                {
                    nextlist.Add(appcode.ToString(), PackageCode.ToString());

                }
            }
            return nextlist;
        }


        /// <summary>
        /// Scans the Uninstall subkeys in the 64-bit view, then the 32-bit view, for display names
        /// containing the assistant name. Each match is keyed by its appCode value and holds
        /// "ModifyPath,date". The 64-bit entry is scanned first and kept when both views carry the
        /// same code. On a 32-bit OS the 64-bit view request returns the 32-bit view, and
        /// ContainsKey drops the repeats.
        /// </summary>
        private static Dictionary<string, string> AutodetecInstalled64bitvalues()
        {
            Dictionary<string, string> installedInAssistant = new Dictionary<string, string>();
            string appname = "TorlalorUpgradeAssistant";
            string path = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
            RegistryKey key1 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(path, false);
            if (key1 != null)
            {
                foreach (string value1 in key1.GetSubKeyNames())
                {
                    using (RegistryKey key2 = key1.OpenSubKey(value1))
                    {
                        // Values that are missing or not strings become null through the as-cast;
                        // a null display name skips the subkey.
                        string displayname = key2.GetValue("DisplayName") as string;
                        string appcode = key2.GetValue("appCode") as string;
                        string installdate = key2.GetValue("InstallDate") as string;
                        string packagecode = key2.GetValue("ModifyPath") as string;

                        if (displayname != null && displayname.Contains(appname))
                        {
                            string InstalledDate;
                            try
                            {
                                if (!string.IsNullOrEmpty(installdate))
                                {
                                    // A non-empty eight-digit install date becomes month/day/year.
                                    // A failed parse keeps the raw text; an empty value stays
                                    // empty and JSONCreater then writes today's date.
                                    installdate = DateTime.ParseExact(installdate, "yyyyMMdd", CultureInfo.InvariantCulture).ToString("MM/dd/yyyy");
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.DefaultInstance.TryLog(null, "PerformTorlalorUpgradeSilently -- Installdate not available therefore Assigning installdate as Today's date");
                                Logger.DefaultInstance.TryLog(null, ex);
                            }
                            InstalledDate = packagecode + "," + installdate;
                            if (!installedInAssistant.ContainsKey(appcode))
                            {
                                installedInAssistant.Add(appcode, InstalledDate);
                            }
                        }
                    }
                }
            }
            // Same scan for the 32-bit view. A code already added from the 64-bit view is skipped.
            key1 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(path, false);
            if (key1 != null)
            {
                foreach (string value1 in key1.GetSubKeyNames())
                {
                    using (RegistryKey key2 = key1.OpenSubKey(value1))
                    {
                        string displayname = key2.GetValue("DisplayName") as string;
                        string appcode = key2.GetValue("appCode") as string;
                        string installdate = key2.GetValue("InstallDate") as string;
                        string packagecode = key2.GetValue("ModifyPath") as string;

                        if (displayname != null && displayname.Contains(appname))
                        {
                            string InstalledDate;
                            try
                            {
                                if (!string.IsNullOrEmpty(installdate))
                                {
                                    installdate = DateTime.ParseExact(installdate, "yyyyMMdd", CultureInfo.InvariantCulture).ToString("MM/dd/yyyy");
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.DefaultInstance.TryLog(null, "PerformTorlalorUpgradeSilently -- Installdate not available therefore Assigning installdate as Today's date");
                                Logger.DefaultInstance.TryLog(null, ex);
                            }
                            InstalledDate = packagecode + "," + installdate;
                            if (!installedInAssistant.ContainsKey(appcode))
                            {
                                installedInAssistant.Add(appcode, InstalledDate);
                            }
                        }
                    }
                }
            }
            return installedInAssistant;
        }

        /// <summary>
        /// Skips the pass while the push manager is still processing, or while another process
        /// holds the UI mutex name. Otherwise it empties the shared log, moves collected JSON files
        /// and runs pushManager.Process. It applies any new push frequency and, once per
        /// UpdateRunFrequency, runs the installed-software inventory.
        /// </summary>
        private void FinalProductInstallDetails()
        {
            if (!pushManager.CurrentlyProcessing)
            {
                bool firstInstance = false;
                // Same mutex probe as InitateUpdateCheck; the finally block closes the handle even
                // if logging throws.
                System.Threading.Mutex mtx = new System.Threading.Mutex(true, UpdateManagerConstants.UpdateManagerMutexString, out firstInstance);
                try
                {
                    if (!firstInstance)
                    {
                        Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(LogMessages.UMLogs.UM_RUNNING));
                    }
                }
                finally { mtx.Dispose(); }
                if (firstInstance)
                {
                    try
                    {
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.DATACOLLECTION));
                        TimeSpan newFrequency;
                        // The shared log under the common application-data folder is emptied only
                        // when it has content, before a new collection starts.
                        string logfileall = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Torlalor\\UpdateManager.log";
                        if (File.Exists(logfileall))
                        {
                            FileInfo fileinfor = new FileInfo(logfileall);
                            if (fileinfor.Length > 0)
                            {
                                File.WriteAllText(logfileall, string.Empty);
                            }
                        }
                        // JSON files are moved into the settings folder before Process runs.
                        GetJson_list();
                        newFrequency = pushManager.Process();
                        // A new frequency is applied and saved only when Process returns something
                        // other than UndefinedPushFrequency.
                        if (UpdateManagerConstants.UndefinedPushFrequency != newFrequency)
                        {
                            pushScheduler.Frequency = newFrequency;
                            pushScheduler.SaveSettings();
                        }
                        try
                        {
                            lastUpdateRunTime = Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.LastUpdateRunTime;
                            // For example, a last run 61 days ago against a 60-day frequency runs
                            // the inventory and stamps the current time. At 59 days nothing runs.
                            TimeSpan diff = DateTime.Now - lastUpdateRunTime;
                            updateRunFrequency = Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.UpdateRunFrequency;
                            if (diff >= updateRunFrequency)
                            {
                                Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.LastUpdateRunTime = DateTime.Now;
                                // The stored frequency is reset to 60 days on each run, whatever
                                // value it held before.
                                Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.UpdateRunFrequency = TimeSpan.FromDays(60);
                                Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.Save();
                                // Settings are saved before the inventory starts, so the next run
                                // is scheduled even if the inventory throws.
                                PerformTorlalorUpgradeSilently();
                            }
                        }
                        catch (Exception ex)
                        {
                            // A settings or inventory failure is logged and stamped the same way,
                            // so it is not retried until the next 60 days have passed.
                            Logger.DefaultInstance.TryLog(this, ex);
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.LastUpdateRunTime = DateTime.Now;
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.UpdateRunFrequency = TimeSpan.FromDays(60);
                            Torlalor.UpdateManager.UpdateService.Properties.Settings.Default.Save();
                        }
                    }
                    catch (NoActiveUserException ex)
                    {
                        // A NoActiveUserException from anywhere in this block, including Process,
                        // sets the next push for ten minutes later. Other exceptions propagate to
                        // the scheduler or command that started the pass.
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.NOLOGIN));
                        Logger.DefaultInstance.TryLog(this, ex);
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.RESETTIME));
                        pushScheduler.Delay = TimeSpan.FromMinutes(10);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the files in DownloadDirectory that match the wildcard
        /// "UpdateManagerInfo*.json". A missing directory throws, and GetJson_list catches it.
        /// </summary>
        private string[] getfilename()
        {
            string[] listOfFilePaths = null;
            Regex filePattern = null;
            filePattern = new Regex(@"^UpdateManagerInfo[a-zA-Z_.0-9]+\.json");
            if (filePattern != null)
            {
                listOfFilePaths = Directory.GetFiles(UpdateManagerConstants.DownloadDirectory, "UpdateManagerInfo*.json");
            }
            return listOfFilePaths;
        }



        /// <summary>
        /// Handles the collected JSON files one by one. A non-empty file is moved into the settings
        /// folder when the writer's validity check passes, and deleted when it fails; empty files
        /// are left in place. Any exception, such as a destination that already exists, stops the
        /// remaining files and is logged.
        /// </summary>
        private void GetJson_list()
        {
            JSONWriter writejson = new JSONWriter();
            try
            {
                string[] listOfFilePaths = getfilename();
                if (listOfFilePaths != null)
                {
                    foreach (string filePath in listOfFilePaths)
                    {
                        if (System.IO.File.Exists(filePath))
                        {
                            if (!new FileInfo(filePath).Length.Equals(0))
                            {
                                if (writejson.Checkjsonvalidornot())
                                {
                                    // The destination is built by plain concatenation, so the file
                                    // lands inside SettingsFolder only if that value ends with a
                                    // path separator.
                                    System.IO.File.Move(filePath, UpdateManagerConstants.SettingsFolder + Path.GetFileName(filePath));
                                    System.IO.File.Delete(filePath);
                                    Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.DOWNLOADED_PATH_RETURN) + filePath);
                                }
                                else
                                {
                                    System.IO.File.Delete(filePath);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage(LogMessages.UMLogs.EXITUMCOLLECTDATA) + ex.Message);
                return;
            }
        }

        private void InitiatePushCheck()
        {
            // Both the push scheduler and the PUSH_CHECK_UPDATES_NOW command reach data collection
            // through here.
            FinalProductInstallDetails();
        }



        /// <summary>
        /// Writes one JSON record per product from its "code,date" value. For example, "abc,"
        /// splits into ["abc",""], so today's date is used. A value without a comma throws
        /// IndexOutOfRangeException on date[1], which is logged, and only that product is skipped.
        /// </summary>
        private static void JSONCreater(Dictionary<string, string> examplelistcurrent)
        {

            foreach (KeyValuePair<string, string> value1 in examplelistcurrent)
            {
                string appname = value1.Key;
                string[] date = value1.Value.Split(',');
                DateTime dt = DateTime.Now;
                // TimeOfDay renders as hours:minutes:seconds with fractional seconds, and is
                // appended after the date.
                string ti = dt.TimeOfDay.ToString();
                try
                {
                    JSONWriter writejson = new JSONWriter();
                    if (string.IsNullOrEmpty(date[1].Trim()))
                    {
                        date[1] = DateTime.Now.ToString("MM/dd/yyyy");
                    }
                    writejson.WriteInfo(appname, appname, date[0], 1, 1, "False", date[1] + " " + ti, "");
                }
                catch (Exception ex)
                {
                    Logger.DefaultInstance.TryLog(null, "Create_Json_path() ---- Creating json path is {0} ---- Unable to write in JSON");
                    Logger.DefaultInstance.TryLog(null, ex);
                }
            }
        }

        /// <summary>
        /// Remoting treats a null lease as infinite, so this instance is not released while its
        /// AppDomain lives.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // prevents object from expiring
            return null;
        }


        /// <summary>
        /// Returns true when a loaded assembly's lower-cased location contains the target's file
        /// name and also contains either SettingsFolder or the full target path. For example, a
        /// copy loaded from another folder matches by name but fails the second test.
        /// "zlibwapi.dll" does not match "zlibwapi64.dll", because the shorter name is not a
        /// substring of the longer one.
        /// </summary>
        private bool IsFileLoaded(string targetPath)
        {
            bool targetFileLoaded = false;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                string currentlylyAssemblyLoaded = assembly.Location.ToLower().ToString();
                string trimmedTargetPath = Path.GetFileName(targetPath);
                if (currentlylyAssemblyLoaded.Contains(trimmedTargetPath.ToLower()))
                {
                    //To make sure that the loaded assembly image is from Shared Folder (C:\ProgramData\Torlalor\UpdateManager\ )or Program Files (x86) only
                    if (currentlylyAssemblyLoaded.Contains(UpdateManagerConstants.SettingsFolder.ToLower()) || currentlylyAssemblyLoaded.Contains(targetPath.ToLower()))
                    {
                        targetFileLoaded = true;
                        break;
                    }
                }
            }
            return targetFileLoaded;
        }

        /// <summary>
        /// Standard dispose pattern. The owned components are disposed only on the Dispose path,
        /// since finalizers must not touch other managed objects. The flag makes later calls do
        /// nothing.
        /// </summary>
        private void CleanUp(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (this.updateInstaller != null)
                    {
                        this.updateInstaller.Dispose();
                    }
                    if (this.updateApp != null)
                    {
                        this.updateApp.Dispose();
                    }
                    if (this.pushManager != null)
                    {
                        this.pushManager.Dispose();
                    }
                    if (this.updateScheduler != null)
                    {
                        this.updateScheduler.Dispose();
                    }
                    if (this.pushScheduler != null)
                    {
                        this.pushScheduler.Dispose();
                    }
                }
                this.disposed = true;
            }
        }

        public void Dispose()
        {
            CleanUp(true);
            // Tells the runtime not to run the finalizer, since cleanup has already happened.
            GC.SuppressFinalize(this);
        }

        ~UpdateService()
        {
            // The finalizer path passes false, so it only marks the instance as disposed.
            CleanUp(false);
        }
        

        #endregion
    }
}
