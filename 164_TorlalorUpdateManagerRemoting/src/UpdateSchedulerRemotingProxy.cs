using System;
using System.Collections.Generic;
using Torlalor.UpdateManager.Errors;
using Torlalor.UpdateManager;

namespace Torlalor.UpdateManager.Remoting
{
    internal sealed class UpdateSchedulerRemotingProxy : ServiceRemotingProxy, IUpdateScheduler
    {
        /// <summary>
        /// This field stays null until Initialize runs. Every member dereferences it after the
        /// guards, so using the proxy before Initialize fails at that point.
        /// </summary>
        private IUpdateScheduler updateScheduler;

        public UpdateSchedulerRemotingProxy()
        {
            // There is no try/catch here, so an exception from Providers.Add propagates out of the
            // constructor.
            lock (ServiceRemotingProxy.lockObject)
            {
                Providers.Add(this);
            }
        }

        protected override void Cleanup()
        {
            try
            {
                lock (ServiceRemotingProxy.lockObject)
                {
                    Providers.Remove(this);
                }
            }
            finally
            {
                // This runs in finally, so base cleanup happens even when the removal throws.
                base.Cleanup();
            }
        }

        public override void Initialize()
        {
            base.Initialize();

            // GetObject returns a proxy without contacting the service, so reaching the service is
            // deferred until the first member access.
            updateScheduler = (IUpdateScheduler)Activator.GetObject(
                typeof(IUpdateScheduler), RemotingConstants.UpdateSchedulerUri);
        }

        public ScheduleInfo Schedule
        {
            // Each read is a separate remote round trip. Two reads in a row can return different
            // schedules if the service changes the schedule in between.
            get
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("UpdateSchedulerRemotingProxy");
                }

                // This check comes after the disposed test, so disposal is reported first even
                // when the service is down.
                if (!RemotingProvider.IsServiceRunning())
                {
                    throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
                }
                return updateScheduler.Schedule;
            }
            set
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("UpdateSchedulerRemotingProxy");
                }
                if (!RemotingProvider.IsServiceRunning())
                {
                    throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
                }
                // The ScheduleInfo value is sent across the channel, so whatever it holds must be
                // marshalable by remoting.
                updateScheduler.Schedule = value;
            }
        }

        /// <summary>
        /// This property has no setter, so the IUpdateScheduler member it implements exposes only a
        /// getter; RestartDelayed and AppRunningDelayed below follow the same pattern.
        /// </summary>
        public bool Delayed
        {
            get
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("UpdateSchedulerRemotingProxy");
                }
                if (!RemotingProvider.IsServiceRunning())
                {
                    throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
                }
                return updateScheduler.Delayed;
            }
        }

        /// <summary>
        /// The proxy passes any TimeSpan through unchecked, including zero or negative values.
        /// </summary>
        public void DelayNotification(TimeSpan delayTime)
        {
            if (Disposed)
            {
                throw new ObjectDisposedException("UpdateSchedulerRemotingProxy");
            }
            if (!RemotingProvider.IsServiceRunning())
            {
                throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
            }
            updateScheduler.DelayNotification(delayTime);
        }

        /// <summary>
        /// As with every member here, the guards throw before the remote call. A caller that
        /// receives ServiceNotRunningErrorException therefore knows the forwarded call was never
        /// made.
        /// </summary>
        public void ResumeSchedule()
        {
            if (Disposed)
            {
                throw new ObjectDisposedException("UpdateSchedulerRemotingProxy");
            }
            if (!RemotingProvider.IsServiceRunning())
            {
                throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
            }
            updateScheduler.ResumeSchedule();
        }

        /// <summary>
        /// The members come in three parallel families: the general delay members, the Restart
        /// members and the AppRunning members. Each forwards to the remote member of the same name,
        /// and this proxy links none of them to the others.
        /// </summary>
        public bool RestartDelayed
        {
            get
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("UpdateSchedulerRemotingProxy");
                }
                if (!RemotingProvider.IsServiceRunning())
                {
                    throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
                }
                return updateScheduler.RestartDelayed;
            }
        }

        public bool AppRunningDelayed
        {
            get
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("UpdateSchedulerRemotingProxy");
                }
                if (!RemotingProvider.IsServiceRunning())
                {
                    throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
                }
                return updateScheduler.AppRunningDelayed;
            }
        }

        /// <summary>
        /// The proxy keeps no record of the delay, so a later RestartResumeSchedule call needs no
        /// state on this side.
        /// </summary>
        public void RestartDelayNotification(TimeSpan delayTime)
        {
            if (Disposed)
            {
                throw new ObjectDisposedException("UpdateSchedulerRemotingProxy");
            }
            if (!RemotingProvider.IsServiceRunning())
            {
                throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
            }
            // The delay value is forwarded as given; the remote scheduler alone acts on it.
            updateScheduler.RestartDelayNotification(delayTime);
        }

        public void AppRunningDelayNotification(TimeSpan delayTime)
        {
            if (Disposed)
            {
                throw new ObjectDisposedException("UpdateSchedulerRemotingProxy");
            }
            if (!RemotingProvider.IsServiceRunning())
            {
                throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
            }
            updateScheduler.AppRunningDelayNotification(delayTime);
        }

        public void RestartResumeSchedule()
        {
            if (Disposed)
            {
                throw new ObjectDisposedException("UpdateSchedulerRemotingProxy");
            }
            if (!RemotingProvider.IsServiceRunning())
            {
                throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
            }
            updateScheduler.RestartResumeSchedule();
        }

        public void AppRunningResumeSchedule()
        {
            if (Disposed)
            {
                throw new ObjectDisposedException("UpdateSchedulerRemotingProxy");
            }
            if (!RemotingProvider.IsServiceRunning())
            {
                throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
            }
            updateScheduler.AppRunningResumeSchedule();
        }

        /// <summary>
        /// The setter forwards the value as given, and nothing here stops zero, negative or
        /// decreasing counts. An increment is two remote calls, for example reading 2 and then
        /// writing 3, so another client could write in between.
        /// </summary>
        public int RestartDelayedAttempts
        {
            get
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("UpdateSchedulerRemotingProxy");
                }
                if (!RemotingProvider.IsServiceRunning())
                {
                    throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
                }
                return updateScheduler.RestartDelayedAttempts;
            }
            set
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("UpdateSchedulerRemotingProxy");
                }
                if (!RemotingProvider.IsServiceRunning())
                {
                    throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
                }
                updateScheduler.RestartDelayedAttempts = value;
            }
        }

        /// <summary>
        /// The proxy does no time-zone conversion; the DateTime is forwarded exactly as the caller
        /// built it.
        /// </summary>
        public DateTime RestartDelayedFirstUpdateTime
        {
            get
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("UpdateSchedulerRemotingProxy");
                }
                if (!RemotingProvider.IsServiceRunning())
                {
                    throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
                }
                return updateScheduler.RestartDelayedFirstUpdateTime;
            }
            set
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("UpdateSchedulerRemotingProxy");
                }
                if (!RemotingProvider.IsServiceRunning())
                {
                    throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
                }
                updateScheduler.RestartDelayedFirstUpdateTime = value;
            }
        }

        /// <summary>
        /// This has the same read-and-forward shape as RestartDelayedAttempts but maps to a
        /// separate remote value for the app-running case.
        /// </summary>
        public int AppRunningDelayedAttempts
        {
            get
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("UpdateSchedulerRemotingProxy");
                }
                if (!RemotingProvider.IsServiceRunning())
                {
                    throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
                }
                return updateScheduler.AppRunningDelayedAttempts;
            }
            set
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("UpdateSchedulerRemotingProxy");
                }
                if (!RemotingProvider.IsServiceRunning())
                {
                    throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
                }
                updateScheduler.AppRunningDelayedAttempts = value;
            }
        }

        /// <summary>
        /// Like the Restart counterpart, this forwards the DateTime without conversion in both
        /// directions.
        /// </summary>
        public DateTime AppRunningDelayedFirstUpdateTime
        {
            get
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("UpdateSchedulerRemotingProxy");
                }
                if (!RemotingProvider.IsServiceRunning())
                {
                    throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
                }
                return updateScheduler.AppRunningDelayedFirstUpdateTime;
            }
            set
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("UpdateSchedulerRemotingProxy");
                }
                if (!RemotingProvider.IsServiceRunning())
                {
                    throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
                }
                updateScheduler.AppRunningDelayedFirstUpdateTime = value;
            }
        }

        /// <summary>
        /// This setter and SetManualInstallationStatus below both forward to the remote scheduler
        /// as separate members. Neither is routed through the other here, so any difference between
        /// them is decided remotely.
        /// </summary>
        public bool IsManualInstallation
        {
            get
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("UpdateSchedulerRemotingProxy");
                }
                if (!RemotingProvider.IsServiceRunning())
                {
                    throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
                }
                return updateScheduler.IsManualInstallation;
            }
            set
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("UpdateSchedulerRemotingProxy");
                }
                if (!RemotingProvider.IsServiceRunning())
                {
                    throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
                }
                updateScheduler.IsManualInstallation = value;
            }
        }

        /// <summary>
        /// The flag is forwarded unchanged after the same two guards.
        /// </summary>
        public void SetManualInstallationStatus(bool isManualInstallation)
        {
            if (Disposed)
            {
                throw new ObjectDisposedException("UpdateSchedulerRemotingProxy");
            }
            if (!RemotingProvider.IsServiceRunning())
            {
                throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
            }
            updateScheduler.SetManualInstallationStatus(isManualInstallation);
        }

        /// <summary>
        /// No value is cached on this side, so each read asks the service again and each write is
        /// its own guarded remote call.
        /// </summary>
        public bool DefaultScheduleTypeRequired
        {
            get
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("UpdateSchedulerRemotingProxy");
                }
                if (!RemotingProvider.IsServiceRunning())
                {
                    throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
                }
                return updateScheduler.DefaultScheduleTypeRequired;
            }
            set
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("UpdateSchedulerRemotingProxy");
                }
                if (!RemotingProvider.IsServiceRunning())
                {
                    throw new ServiceNotRunningErrorException(RemotingErrors.ServiceNotRunning);
                }
                updateScheduler.DefaultScheduleTypeRequired = value;
            }
        }
    }
}
