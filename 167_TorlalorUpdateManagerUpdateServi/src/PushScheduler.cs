/*
 * Polls once a minute with a System.Timers.Timer and raises ScheduleElapsed when a push is due.
 * Whether a push is due depends on the time since the last tick, an optional one-shot Delay, the
 * Frequency and the PushAttempts retry count. All fields are guarded by syncObject, and every
 * property set also persists the values to Settings.Default. LoadSettings reads the values back
 * and, on a first run, seeds a random past tick. Until LoadSettings runs, the constructor defaults
 * apply: a MinValue last tick makes the first check after Start fire at once.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Timers;
using Torlalor.UpdateManager.UpdateService.Properties;
using Torlalor.UpdateManager.Utilities;
using Math = System.Math;

namespace Torlalor.UpdateManager.UpdateService
{
    internal class PushScheduler : IDisposable
    {
        #region Fields

        /// <summary>
        /// Guards every field; Monitor locks are re-entrant, so setters can call SaveSettings,
        /// which locks again and then calls GetLastTickTime, which locks a third time.
        /// </summary>
        private object syncObject;
        /// <summary>
        /// One-shot wait: while nonzero, a tick fires once this much time has passed since the last
        /// tick, even if Frequency has not, and Timer_Elapsed clears it after any firing.
        /// </summary>
        private TimeSpan delay;
        private DateTime lastTickTime;
        private System.Timers.Timer timer;
        private System.EventHandler fScheduleElapsedEvent;
        private TimeSpan pushFrequency;
        /// <summary>
        /// Only its setter and LoadSettings change it here; values 1 and 2 switch Timer_Elapsed to
        /// the hourly retry rule.
        /// </summary>
        private int pushAttempts;
        private bool isDisposed;

        #endregion

        #region Events

        /// <summary>
        /// Fired when the <see cref="Frequency"/> TimeSpan has elapsed since the last elapsed event.
        /// </summary>
        public event System.EventHandler ScheduleElapsed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                lock (syncObject)
                {
                    fScheduleElapsedEvent += value;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                lock (syncObject)
                {
                    fScheduleElapsedEvent -= value;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnScheduleElapsed()
        {
            // Copying the delegate to a local means a handler removed on another thread between
            // the null check and the call cannot leave a null to invoke.
            System.EventHandler onScheduleElapsedEvent = this.fScheduleElapsedEvent;
            if (null != onScheduleElapsedEvent)
            {
                onScheduleElapsedEvent(this, System.EventArgs.Empty);
            }
        }

        #endregion

        #region Properties

        public TimeSpan Frequency
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                lock (this.syncObject)
                {
                    return this.pushFrequency;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                lock (this.syncObject)
                {
                    this.pushFrequency = value;
                    // SaveSettings runs while the lock is still held, so the persisted values
                    // always include this change; each set writes the settings file once.
                    SaveSettings();
                }
            }
        }

        public TimeSpan Delay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                lock (syncObject)
                {
                    return delay;
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                lock (syncObject)
                {
                    delay = value;
                    SaveSettings();
                }
            }
        }

        public int PushAttempts
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                lock (this.syncObject)
                {
                    return this.pushAttempts;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                lock (this.syncObject)
                {
                    this.pushAttempts = value;
                    SaveSettings();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        DateTime GetLastTickTime()
        {
            lock (this.syncObject)
            {
                return this.lastTickTime;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void SetLastTickTime(DateTime value)
        {
            lock (this.syncObject)
            {
                this.lastTickTime = value;

                // Save to settings after all values are properly set.
                this.SaveSettings();
            }
        }

        #endregion

        #region Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PushScheduler()
            : base()
        {
            this.syncObject = new object();

            this.timer = new Timer();
            // Polling every 60000 ms means a due push can fire up to about a minute late; the
            // timer stays stopped until Start.
            this.timer.Interval = 60000;
            this.timer.Elapsed += Timer_Elapsed;

            this.lastTickTime = DateTime.MinValue;
            this.pushFrequency = TimeSpan.FromHours(12);
            this.pushAttempts = 0;
        }

        #endregion

        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadSettings()
        {
            lock (this.syncObject)
            {
                try
                {
                    this.pushFrequency = Settings.Default.PushFrequency;
                    this.lastTickTime = Settings.Default.PushLastTickTime;
                    this.delay = Settings.Default.PushDelay;
                    this.pushAttempts = Settings.Default.PushAttempts;
                    // Was this the first time running?
                    if (Settings.Default.FirstPushRun)
                    {
                        // Set the last tick to a random working-hours time within the past few days.
                        int num_hours = Math.Max(1, (int)Math.Ceiling(this.Frequency.TotalDays));
                        // Caps the look-back at the day of the month, for example a 5-day
                        // frequency read on the 3rd gives at most 3 days back.
                        if (num_hours > DateTime.Now.Day)
                        {
                            num_hours = DateTime.Now.Day;
                        }
                        // random is inclusive at both ends, so the seeded time lies between 09:00
                        // and 17:59 on the chosen day.
                        var hour = random(9, 17);
                        var min = random(0, 59);
                        // num_hours is at least 1, so random(1, num_hours) always has a valid range.
                        var daysBack = random(1, num_hours);
                        this.lastTickTime = DateTime.Today.AddDays(-daysBack).AddHours(hour).AddMinutes(min);
                        Settings.Default.PushLastTickTime = this.lastTickTime;
                        // SaveSettings also always writes false, so this seeding runs at most once
                        // unless the stored flag is set again.
                        Settings.Default.FirstPushRun = false;
                        Settings.Default.Save();
                    }
                }
                catch (Exception ex)
                {
                    Logger.DefaultInstance.TryLog(this, "Error while reading PushScheduler settings; settings will be reset.");
                    Logger.DefaultInstance.TryLog(this, ex);

                    // Only frequency and last tick are reset here; delay and attempt count keep
                    // whatever was read before the exception, or their earlier values.
                    this.pushFrequency = TimeSpan.FromHours(12);
                    this.lastTickTime = DateTime.MinValue;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int random(int min_value, int max_value)
        {
            var csp = RandomNumberGenerator.Create();
            byte[] value = new byte[16];
            csp.GetBytes(value);
            // Only the first 4 of the 16 bytes are used; for random(9, 17) the absolute value
            // modulo 9, plus 9, gives 9 to 17.
            return Math.Abs(BitConverter.ToInt32(value, 0)) % (max_value - min_value + 1) + min_value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveSettings()
        {
            lock (syncObject)
            {
                try
                {
                    Settings.Default.PushFrequency = pushFrequency;
                    // Taking the same lock again inside GetLastTickTime is allowed because the
                    // lock is re-entrant.
                    Settings.Default.PushLastTickTime = GetLastTickTime();
                    Settings.Default.PushAttempts = pushAttempts;
                    // Any save marks the first run as done, so once any property has been set,
                    // LoadSettings no longer seeds a random tick.
                    Settings.Default.FirstPushRun = false;
                    Settings.Default.PushDelay = this.delay;
                    Settings.Default.Save();
                }
                catch (Exception ex)
                {
                    Logger.DefaultInstance.TryLog(this, "Error while reading PushScheduler settings; settings will be reset.");
                    Logger.DefaultInstance.TryLog(this, ex);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            lock (syncObject)
            {
                timer.Start();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Stop()
        {
            lock (syncObject)
            {
                timer.Stop();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // A zero frequency turns all scheduling off, including retries and the one-shot
                // delay.
                if (TimeSpan.Zero != this.Frequency)
                {
                    TimeSpan timeSinceLastTick = DateTime.Now - GetLastTickTime();

                    bool fireElapsed = false;

                    // If we are retrying a failed push, and the number of attempts are less than 3, wait at least an hour.
                    if (this.pushAttempts != 0 && this.pushAttempts < 3 && timeSinceLastTick.TotalMilliseconds >= 3600000)
                    {
                        // Retry rule: with 1 or 2 attempts recorded, fire once an hour has passed;
                        // with 0 attempts, 3 or more, or under an hour, only the delay or
                        // frequency rule below can fire.
                        fireElapsed = true;
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("PushSchedulerSendRetryPush") + this.pushAttempts);
                    }
                    else if (((this.Delay != TimeSpan.Zero) && (timeSinceLastTick >= this.Delay)) ||
                             (timeSinceLastTick >= this.Frequency))
                    {
                        // Example: with frequency 12 h, delay 2 h and the last tick 3 h ago, the
                        // delay rule fires although the frequency has not elapsed.
                        fireElapsed = true;
                        Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("PushSchedulerSendAttemptCheckUpdate"));
                    }

                    if (fireElapsed)
                    {
                        // Recording the tick before raising the event stops the next minute's
                        // check from firing again while a handler is still running; this setter
                        // and Delay each save settings.
                        SetLastTickTime(DateTime.Now);
                        Delay = TimeSpan.Zero;
                        // Handlers run on the timer's thread outside the lock, and an exception
                        // from a handler is caught and logged below, so polling continues.
                        OnScheduleElapsed();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DefaultInstance.TryLog(this, LogMessages.GetLogMessage("PushSchedulerSendPollingError"));
                Logger.DefaultInstance.TryLog(this, ex);
            }
        }

        #endregion

        #region Dispose

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                if (disposing)
                {
                    // Only explicit Dispose releases the timer; the finalizer path skips it
                    // because other managed objects may already have been finalized.
                    this.timer.Dispose();
                }

                isDisposed = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        ~PushScheduler()
        {
            Dispose(false);
        }

        #region IDisposable

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #endregion
    }
}
