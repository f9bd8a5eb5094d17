/*
 * Hands out remoting proxies for five interfaces, but only after confirming that the process
 * behind them is live. Four of the interfaces need the Windows service to be running, checked
 * through ServiceController. The push interface instead needs the push app, detected by whether a
 * named mutex exists. For each request the order is: check liveness (log and throw if down),
 * construct the proxy, call Initialize, then cast to T. The public static test flags replace both
 * liveness checks with fixed answers.
 */
using System;

using Torlalor.UpdateManager.Utilities;

using System.ServiceProcess;
using System.Runtime.Remoting;
using System.Runtime.CompilerServices;
using System.Threading;

using Torlalor.UpdateManager.Errors;

namespace Torlalor.UpdateManager.Remoting
{
    public static class RemotingProvider
    {
        /// Set to true to indicate that unit test driver is running the code
        public static bool _runningUnderTestEnvironment = false;
        /// <summary>
        /// Returned by IsServiceRunning instead of querying the service, but only while
        /// _runningUnderTestEnvironment is true.
        /// </summary>
        public static bool _isServiceRunningTest = false;
        /// <summary>
        /// Returned by IsPushAppRunning instead of probing the mutex, but only while
        /// _runningUnderTestEnvironment is true.
        /// </summary>
        public static bool _isPushRunningTest = false;

        /// Get concrete implementation of the requested remoting interface
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T GetProvider<T>()
        {
            // Dispatch is by exact type equality, so any T other than these five interfaces,
            // including a related interface, falls through to the ArgumentException.
            if (typeof(T) == typeof(IUpdateInstaller))
            {
                // Liveness is checked before any proxy is constructed, so a stopped service yields
                // a logged ServiceNotRunningErrorException and no proxy object.
                if (!IsServiceRunning())
                {
                    Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(LogMessages.REMTING_SERVICE_NOT_RUNNING));
                    throw new ServiceNotRunningErrorException(RemotingErrors.RemotingServiceNotRunningException);
                }
                UpdateInstallerRemotingProxy retVal = new UpdateInstallerRemotingProxy();
                // Initialize runs before the proxy is handed out, so callers never receive an
                // unconnected proxy.
                retVal.Initialize();
                // The double cast is needed because a concrete class cannot be converted directly
                // to an unconstrained T. It cannot fail here, since typeof(T) was just matched to
                // an interface this proxy implements.
                return (T)(object)retVal;
            }
            else if (typeof(T) == typeof(IUpdateScheduler))
            {
                if (!IsServiceRunning())
                {
                    Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(LogMessages.REMTING_SERVICE_NOT_RUNNING));
                    throw new ServiceNotRunningErrorException(RemotingErrors.RemotingServiceNotRunningException);
                }
                UpdateSchedulerRemotingProxy retVal = new UpdateSchedulerRemotingProxy();
                retVal.Initialize();
                return (T)(object)retVal;
            }
            else if (typeof(T) == typeof(IPushApp))
            {
                // Unlike the other four branches, this one depends on the push app rather than the
                // service, and failure raises PushUINotRunningErrorException.
                if (!IsPushAppRunning())
                {
                    Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(LogMessages.PUSHAPP_NOT_RUNNING));
                    throw new PushUINotRunningErrorException(RemotingErrors.PushUINotRunningException);
                }
                PushAppRemotingProxy retVal = new PushAppRemotingProxy();
                retVal.Initialize();
                return (T)(object)retVal;
            }
            else if (typeof(T) == typeof(IUpdateSync))
            {
                if (!IsServiceRunning())
                {
                    Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(LogMessages.REMTING_SERVICE_NOT_RUNNING));
                    throw new ServiceNotRunningErrorException(RemotingErrors.RemotingServiceNotRunningException);
                }
                UpdateSyncRemotingProxy retVal = new UpdateSyncRemotingProxy();
                retVal.Initialize();
                return (T)(object)retVal;
            }
            else if (typeof(T) == typeof(IUpdateApplication))
            {
                if (!IsServiceRunning())
                {
                    Logger.DefaultInstance.TryLog(null, LogMessages.GetLogMessage(LogMessages.REMTING_SERVICE_NOT_RUNNING));
                    throw new ServiceNotRunningErrorException(RemotingErrors.RemotingServiceNotRunningException);
                }
                UpdateApplicationRemotingProxy retVal = new UpdateApplicationRemotingProxy();
                retVal.Initialize();
                return (T)(object)retVal;
            }
            else
            {
                // Reached for any unsupported T; nothing is logged and no liveness check is made.
                throw new ArgumentException(LogMessages.REMTING_ARGUMENT_NOT_RECOGNIZED);
            }
        }

        /// Indicates whether Update Manager Service(USSharp.exe) is running
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsServiceRunning()
        {
            bool isServiceRunning = false;
            try
            {
                // In test mode no ServiceController is created, so no real service needs to be
                // installed.
                if (!_runningUnderTestEnvironment)
                {
                    // Only the Running status counts; StartPending, Paused, Stopped and every
                    // other status give false. The controller is disposed once Status has been
                    // read.
                    using (ServiceController torlalor_service = new ServiceController(UpdateManagerConstants.ServiceName))
                    if (ServiceControllerStatus.Running == torlalor_service.Status)
                    {
                        isServiceRunning = true;
                    }
                    else
                    {
                        isServiceRunning = false;
                    }
                }
                else
                {
                    isServiceRunning = _isServiceRunningTest;
                }
            }
            catch (System.ComponentModel.Win32Exception) //invalid service
            {
                // A failed query is reported as not running rather than propagated, so callers see
                // only true or false.
                isServiceRunning = false;
            }
            catch (InvalidOperationException) //error in querying status of service
            {
                isServiceRunning = false;
            }
            return (isServiceRunning);
        }

        /// Indicates whether PushUI is running
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsPushAppRunning()
        {
            bool isPushAppRunning = false;
            try
            {
                // In test mode the mutex is never touched and the flag's value is returned as is.
                if (!_runningUnderTestEnvironment)
                {
                    // The presence of the named mutex is the running signal. The mutex is only
                    // opened, never created or owned here. If it does not exist, opening throws
                    // and the push app is taken as not running.
                    using (Mutex mut = Mutex.OpenExisting(UpdateManagerConstants.PushMutexName))
                    {
                        // The mutex exists, so push ui is assumed to be running.
                        isPushAppRunning = true;
                    }
                }
                else
                {
                    isPushAppRunning = _isPushRunningTest;
                }
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                // Raised when no mutex by that name exists, which is the normal not-running case,
                // so it is not logged.
                isPushAppRunning = false;
            }
            catch (Exception exc)
            {
                //In all probability UI is not running
                Logger.DefaultInstance.TryLog(typeof(RemotingProvider).ToString(),
                   LogMessages.GetLogMessage(LogMessages.SERVICE_CHECK_UI_RUNNING_ERROR));
                // Any other failure, such as being denied access to an existing mutex, is logged
                // together with the exception details and still reported as not running.
                Logger.DefaultInstance.TryLog(typeof(RemotingProvider).ToString(), exc);
                isPushAppRunning = false;
            }
            return isPushAppRunning;
        }
    }
}
