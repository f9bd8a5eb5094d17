/*
 * Schedules update notifications for a service and keeps its state in application settings,
 * exposed to other processes as a MarshalByRefObject. Three one-minute timers drive three separate
 * events: the main schedule (daily, weekly or monthly at a set time, or a user postponement), a
 * postponed restart notice, and a postponed app-running notice. Call LoadSettings before Start so
 * a schedule exists, whether from saved settings, a first-run registry seed or random defaults.
 * Start does nothing while the schedule type is None. One lock guards the state, and SaveSettings
 * writes it back after each change.
 */
using System; using System.Security.Cryptography; using System.Runtime.CompilerServices; namespace Torlalor.UpdateManager.UpdateService { using Microsoft.Win32;
/// <summary>
/// All mutable fields are guarded by syncRoot, which is a Monitor lock and so reentrant; setters
/// can call SaveSettings while already holding it. The constructor only sets up three timers that
/// tick every 60000 ms and never start themselves. Their Elapsed handlers, and so the events, run
/// on thread-pool threads. Both attempt counters begin at 3, and defaultScheduleTypeRequired begins
/// true.
/// </summary>
internal sealed class UpdateScheduler: MarshalByRefObject, Remoting.IUpdateScheduler, IDisposable{private Object syncRoot;private System.Timers.Timer scheduleTimer;private System.Timers.Timer restartTimer;private System.Timers.Timer appRunningTimer;private Remoting.ScheduleInfo schedule;private DateTime lastCheckTime;private bool delayed;private bool restartDelayed;private DateTime restartDelayedNotificationTime;private DateTime delayedNotificationTime;private bool appRunningDelayed;private DateTime appRunningDelayedNotificationTime;private int restartDelayedAttempts;private int appRunningDelayedAttempts;private DateTime restartDelayedFirstUpdateTime;private DateTime appRunningDelayedFirstUpdateTime;private EventHandler scheduleElapsed;private EventHandler restartScheduleElapsed;private EventHandler appRunningScheduleElapsed;private bool manualInstallation;private bool defaultScheduleTypeRequired;private bool disposed;public event EventHandler ScheduleElapsed {[MethodImpl(MethodImplOptions.NoInlining)]add{lock (syncRoot) {scheduleElapsed += value;}}[MethodImpl(MethodImplOptions.NoInlining)]remove{lock (syncRoot) {scheduleElapsed -= value;}}}[MethodImpl(MethodImplOptions.NoInlining)]private void OnScheduleElapsed(){EventHandler e = scheduleElapsed;if (e != null) { e(this, EventArgs.Empty); }}public event EventHandler RestartScheduleElapsed {[MethodImpl(MethodImplOptions.NoInlining)]add{lock (syncRoot) {restartScheduleElapsed += value;}}[MethodImpl(MethodImplOptions.NoInlining)]remove{lock (syncRoot) {restartScheduleElapsed -= value;}}}public event EventHandler AppRunningScheduleElapsed {[MethodImpl(MethodImplOptions.NoInlining)]add{lock (syncRoot) {appRunningScheduleElapsed += value;}}[MethodImpl(MethodImplOptions.NoInlining)]remove{lock (syncRoot) {appRunningScheduleElapsed -= value;}}}[MethodImpl(MethodImplOptions.NoInlining)]private void OnRestartScheduleElapsed(){EventHandler e = restartScheduleElapsed;if (e != null) { e(this, EventArgs.Empty); }}[MethodImpl(MethodImplOptions.NoInlining)]private void OnAppRunningScheduleElapsed(){EventHandler e = appRunningScheduleElapsed;if (e != null) { e(this, EventArgs.Empty); }}[MethodImpl(MethodImplOptions.NoInlining)]public UpdateScheduler(){this.syncRoot=new Object();this.scheduleTimer=new System.Timers.Timer();this.scheduleTimer.Interval=60000.0;this.scheduleTimer.Elapsed+=OnScheduleTimerElapsed;this.lastCheckTime=DateTime.MinValue;this.delayed=false;this.restartTimer=new System.Timers.Timer();this.restartTimer.Interval=60000.0;this.restartTimer.Elapsed+=OnRestartTimerElapsed;this.restartDelayed=false;this.appRunningTimer=new System.Timers.Timer();this.appRunningTimer.Interval=60000.0;this.appRunningTimer.Elapsed+=OnAppRunningTimerElapsed;this.appRunningDelayed=false;this.restartDelayedAttempts=3;this.appRunningDelayedAttempts=3;this.manualInstallation=false;this.defaultScheduleTypeRequired=true;}[MethodImpl(MethodImplOptions.NoInlining)]public void LoadSettings(){lock (syncRoot) {try {if(Properties.Settings.Default.FirstRun){if(LoadScheduleFromRegistry()==false){ResetToDefaults();}Properties.Settings.Default.FirstRun=false;Properties.Settings.Default.Save();}else{schedule=Properties.Settings.Default.Schedule;lastCheckTime=Properties.Settings.Default.LastCheckTime;delayed=Properties.Settings.Default.Delayed;delayedNotificationTime=Properties.Settings.Default.DelayedNotificationTime;restartDelayed=Properties.Settings.Default.RestartDelayed;restartDelayedNotificationTime=Properties.Settings.Default.RestartDelayedNotificationTime;appRunningDelayed=Properties.Settings.Default.AppRunningDelayed;appRunningDelayedNotificationTime=Properties.Settings.Default.AppRunningDelayedNotificationTime;restartDelayedAttempts=Properties.Settings.Default.RestartDelayedAttempts;restartDelayedFirstUpdateTime=Properties.Settings.Default.RestartDelayedFirstUpdateTime;appRunningDelayedAttempts=Properties.Settings.Default.AppRunningDelayedAttempts;appRunningDelayedFirstUpdateTime=Properties.Settings.Default.AppRunningDelayedFirstUpdateTime;manualInstallation=Properties.Settings.Default.IsManulInstallation;defaultScheduleTypeRequired=Properties.Settings.Default.DefaultScheduleTypeRequired;if(defaultScheduleTypeRequired)
{schedule.Type=Remoting.ScheduleType.Weekly;defaultScheduleTypeRequired=false;}
// Persists the forced Weekly type and the cleared flag right away, so the override is applied once
// and not on every load.
SaveSettings();}}catch(Exception ex){
// Any failure while reading saved settings lands here. It resets every field to the constructor's
// values, then ResetToDefaults builds a random weekly schedule, and the result is saved over the
// unreadable data.
Utilities.Logger.DefaultInstance.TryLog(this,"SettingsCorrupt_Pal");Utilities.Logger.DefaultInstance.TryLog(this,ex);schedule=new Remoting.ScheduleInfo();lastCheckTime=DateTime.MinValue;delayed=false;delayedNotificationTime=DateTime.MinValue;restartDelayed=false;restartDelayedNotificationTime=DateTime.MinValue;appRunningDelayed=false;appRunningDelayedNotificationTime=DateTime.MinValue;restartDelayedAttempts=3;restartDelayedFirstUpdateTime=DateTime.MinValue;appRunningDelayedAttempts=3;appRunningDelayedFirstUpdateTime=DateTime.MinValue;manualInstallation=false;defaultScheduleTypeRequired=true;ResetToDefaults();SaveSettings();}
}}[MethodImpl(MethodImplOptions.NoInlining)]private Boolean LoadScheduleFromRegistry(){bool result = false;
// The candidate starts from fixed defaults, so registry values that are never read for a given
// type keep them: Friday, first week, midnight, no auto-install, countdown 30.
try {RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Torlalor\UM");if(key!=null){Remoting.ScheduleInfo scheduleInfo = new Remoting.ScheduleInfo();scheduleInfo.DayOfWeek=DayOfWeek.Friday;scheduleInfo.WeekOfMonth=Remoting.WeekOfMonth.First;scheduleInfo.Type=Remoting.ScheduleType.Weekly;scheduleInfo.Hour=0;scheduleInfo.Minute=0;scheduleInfo.AutomaticallyInstallUpdates=false;scheduleInfo.CountDownTime=30;
// GetValue returns object. A missing value unboxes from null and throws, and a value of the wrong
// type fails the cast; both fall to the catch below and yield false. A None type is accepted at
// once, without validation. Weekly and Monthly also read DayOfWeek, but only Monthly reads
// WeekOfMonth.
scheduleInfo.Type=(Remoting.ScheduleType)key.GetValue("ScheduleType");if(scheduleInfo.Type==Remoting.ScheduleType.None){Schedule=scheduleInfo;result=true;}else if(Remoting.ScheduleType.Daily==scheduleInfo.Type||Remoting.ScheduleType.Weekly==scheduleInfo.Type||Remoting.ScheduleType.Monthly==scheduleInfo.Type){scheduleInfo.Hour=(Int32)key.GetValue("Hour");scheduleInfo.Minute=(Int32)key.GetValue("Minute");if(Remoting.ScheduleType.Weekly==scheduleInfo.Type||Remoting.ScheduleType.Monthly==scheduleInfo.Type){scheduleInfo.DayOfWeek=(DayOfWeek)key.GetValue("DayOfWeek");if(Remoting.ScheduleType.Monthly==scheduleInfo.Type){scheduleInfo.WeekOfMonth=(Remoting.WeekOfMonth)key.GetValue("WeekOfMonth");}}
// Any nonzero DWORD counts as auto-install on. Only a schedule that passes IsValidSchedule is
// assigned. Assigning it goes through the Schedule setter, which computes the next run time and
// saves.
scheduleInfo.AutomaticallyInstallUpdates=0!=(Int32)key.GetValue("AutomaticallyInstallUpdates");scheduleInfo.CountDownTime=(Int32)key.GetValue("CountDownTime");if(IsValidSchedule(scheduleInfo)){Schedule=scheduleInfo;result=true;}else{result=false;}}else{result=false;}}else{result=false;}
}catch(Exception ex){
// Registry access and conversion errors are logged and swallowed, so the caller falls back to
// ResetToDefaults.
Utilities.Logger.DefaultInstance.TryLog(this,"RegistryAccessException");Utilities.Logger.DefaultInstance.TryLog(this,ex);result=false;}
// Hour must be within 0–23 and Minute within 0–59. For example, 24:00 is rejected.
return result;}[MethodImpl(MethodImplOptions.NoInlining)]private Boolean IsValidSchedule(Remoting.ScheduleInfo scheduleInfo){bool isTimeValid=(scheduleInfo.Hour>=0 && scheduleInfo.Hour<=23)&&(scheduleInfo.Minute>=0 && scheduleInfo.Minute<=59);
// Enum.IsDefined rejects integers that name no member, such as a registry value cast to
// ScheduleType that the enum does not define.
bool isTypeValid = Enum.IsDefined(typeof(Remoting.ScheduleType), scheduleInfo.Type);
bool isDayValid = Enum.IsDefined(typeof(DayOfWeek), scheduleInfo.DayOfWeek);
bool isWeekValid = Enum.IsDefined(typeof(Remoting.WeekOfMonth), scheduleInfo.WeekOfMonth);
// The result is true only if all four checks pass; CountDownTime and the auto-install flag are not
// checked. SaveSettings copies every field into the settings store and forces FirstRun to false,
// so a saved state is never taken for a first run.
return(isTimeValid&&isTypeValid&&isDayValid&&isWeekValid);}[MethodImpl(MethodImplOptions.NoInlining)]public void SaveSettings(){lock (syncRoot) {try {Properties.Settings.Default.Schedule=schedule;Properties.Settings.Default.LastCheckTime=lastCheckTime;Properties.Settings.Default.Delayed=delayed;Properties.Settings.Default.DelayedNotificationTime=delayedNotificationTime;Properties.Settings.Default.RestartDelayed=restartDelayed;Properties.Settings.Default.RestartDelayedNotificationTime=restartDelayedNotificationTime;Properties.Settings.Default.AppRunningDelayed=appRunningDelayed;Properties.Settings.Default.AppRunningDelayedNotificationTime=appRunningDelayedNotificationTime;Properties.Settings.Default.RestartDelayedAttempts=restartDelayedAttempts;Properties.Settings.Default.RestartDelayedFirstUpdateTime=restartDelayedFirstUpdateTime;Properties.Settings.Default.AppRunningDelayedAttempts=appRunningDelayedAttempts;Properties.Settings.Default.AppRunningDelayedFirstUpdateTime=appRunningDelayedFirstUpdateTime;Properties.Settings.Default.IsManulInstallation=manualInstallation;Properties.Settings.Default.DefaultScheduleTypeRequired=defaultScheduleTypeRequired;Properties.Settings.Default.FirstRun=false;Properties.Settings.Default.Save();}catch(Exception ex){
// A failed save is logged and swallowed, so the in-memory state stays current but may differ from
// what is stored.
Utilities.Logger.DefaultInstance.TryLog(this,"SettingsCoiruptCantSave_Pal");Utilities.Logger.DefaultInstance.TryLog(this,ex);}
}}[MethodImpl(MethodImplOptions.NoInlining)]public void Start(){lock (syncRoot) {if(schedule.Type != Remoting.ScheduleType.None) { scheduleTimer.Start(); restartTimer.Start(); appRunningTimer.Start(); }
}}[MethodImpl(MethodImplOptions.NoInlining)]public void Stop(){lock (syncRoot) {scheduleTimer.Stop(); restartTimer.Stop(); appRunningTimer.Stop(); }
}[MethodImpl(MethodImplOptions.NoInlining)]public override Object InitializeLifetimeService(){return null; }public Remoting.ScheduleInfo Schedule {[MethodImpl(MethodImplOptions.NoInlining)]get{lock (syncRoot) {return schedule; }
}[MethodImpl(MethodImplOptions.NoInlining)]set{lock (syncRoot) {scheduleTimer.Stop();schedule=value;schedule.NextScheduleTime=CalculateNextScheduleTime(schedule);delayed=false;restartDelayed=false;appRunningDelayed=false;lastCheckTime=DateTime.Now;SaveSettings();if(schedule.Type != Remoting.ScheduleType.None){ scheduleTimer.Start(); } SaveSettings();}
}}public Boolean Delayed {[MethodImpl(MethodImplOptions.NoInlining)]get{lock (syncRoot) {return delayed; }
}[MethodImpl(MethodImplOptions.NoInlining)]private set{lock (syncRoot) {delayed = value; SaveSettings(); }
}}public Boolean RestartDelayed {[MethodImpl(MethodImplOptions.NoInlining)]get{lock (syncRoot) {return restartDelayed; }
}[MethodImpl(MethodImplOptions.NoInlining)]private set{lock (syncRoot) {restartDelayed = value; SaveSettings(); }
}}public int RestartDelayedAttempts {[MethodImpl(MethodImplOptions.NoInlining)]get{lock (syncRoot) {return restartDelayedAttempts; }
}[MethodImpl(MethodImplOptions.NoInlining)]set{lock (syncRoot) {restartDelayedAttempts = value; SaveSettings(); }
}}public DateTime RestartDelayedFirstUpdateTime {[MethodImpl(MethodImplOptions.NoInlining)]get{lock (syncRoot) {return restartDelayedFirstUpdateTime; }
}[MethodImpl(MethodImplOptions.NoInlining)]set{lock (syncRoot) { restartDelayedFirstUpdateTime = value; SaveSettings(); }
}}public Boolean AppRunningDelayed {[MethodImpl(MethodImplOptions.NoInlining)]get{lock (syncRoot) {return appRunningDelayed; }
}[MethodImpl(MethodImplOptions.NoInlining)]private set{lock (syncRoot) {appRunningDelayed = value; SaveSettings(); }
}}public int AppRunningDelayedAttempts {[MethodImpl(MethodImplOptions.NoInlining)]get{lock (syncRoot) {return appRunningDelayedAttempts; }
}[MethodImpl(MethodImplOptions.NoInlining)]set{lock (syncRoot) {appRunningDelayedAttempts = value; SaveSettings(); }
}}public DateTime AppRunningDelayedFirstUpdateTime {[MethodImpl(MethodImplOptions.NoInlining)]get{lock (syncRoot) {return appRunningDelayedFirstUpdateTime; }
}[MethodImpl(MethodImplOptions.NoInlining)]set{lock (syncRoot) { appRunningDelayedFirstUpdateTime = value; SaveSettings(); }
}}public Boolean IsManualInstallation {[MethodImpl(MethodImplOptions.NoInlining)]get{lock (syncRoot) {return manualInstallation; }
}[MethodImpl(MethodImplOptions.NoInlining)]set{lock (syncRoot) { manualInstallation = value; SaveSettings(); }
}}public Boolean DefaultScheduleTypeRequired {[MethodImpl(MethodImplOptions.NoInlining)]get{lock (syncRoot) {return defaultScheduleTypeRequired; }
}[MethodImpl(MethodImplOptions.NoInlining)]set{lock (syncRoot) { defaultScheduleTypeRequired = value; SaveSettings(); }
}}[MethodImpl(MethodImplOptions.NoInlining)]public void DelayNotification(TimeSpan delayTime){lock (syncRoot) {
// The timer is stopped before the deadline changes and started again afterwards, so the next check
// comes a full interval later. Setting Delayed persists the new deadline. While delayed, the timer
// handler ignores the regular schedule.
Utilities.Logger.DefaultInstance.TryLog(null,"UpdateScheduler::DelayNotification: FM1WMtMGva9gu7yh6a "+delayTime.ToString());scheduleTimer.Stop();DateTime timeNow=DateTime.Now;delayedNotificationTime=timeNow+delayTime;Delayed=true;scheduleTimer.Start();
Utilities.Logger.DefaultInstance.TryLog(null,"UpdateScheduler::DelayNotification: FM1WMtMGva9gu7yh6a "+Delayed.ToString());}
}[MethodImpl(MethodImplOptions.NoInlining)]public void SetManualInstallationStatus(Boolean isManualInstallation){lock (syncRoot) {
// Writes the field directly, so unlike the IsManualInstallation setter this does not call
// SaveSettings. The value is stored on the next save by any other path.
Utilities.Logger.DefaultInstance.TryLog(null,"UpdateScheduler::SetManualInstallationStatus: FM1WMtMGva9gu7yh6a "+isManualInstallation.ToString());manualInstallation=isManualInstallation;
Utilities.Logger.DefaultInstance.TryLog(null,"UpdateScheduler::SetManualInstallationStatus: FM1WMtMGva9gu7yh6a "+IsManualInstallation.ToString());}
}[MethodImpl(MethodImplOptions.NoInlining)]public void RestartDelayNotification(TimeSpan delayTime){try {lock (syncRoot) {restartTimer.Stop();DateTime FromDate = new DateTime(1753, 01, 01);Boolean firstTimeUpdate = false;if((RestartDelayedAttempts==3)){
// The fixed sentinel date and DateTime.MinValue both count as "never stamped". The
// first-postponement time is stamped only while the counter is still at its initial 3.
if ((RestartDelayedFirstUpdateTime == FromDate)|| RestartDelayedFirstUpdateTime==DateTime.MinValue)
{RestartDelayedFirstUpdateTime=DateTime.Now;firstTimeUpdate=true;}}
// Whole days since the first postponement map to remaining attempts: 0→3, 1→2, 2→1, 3→0, and any
// other count gives 0. For example, first stamped Monday at 10:00 and called Wednesday at 11:00
// gives 2 days, so 1 attempt remains. Each setter here saves on its own.
TimeSpan numHoursInReg = DateTime.Now - RestartDelayedFirstUpdateTime;switch (numHoursInReg.Days){case 0:RestartDelayedAttempts=3;break;case 1:RestartDelayedAttempts=2;break;case 2:RestartDelayedAttempts=1;break;case 3:RestartDelayedAttempts=0;break;default:if(firstTimeUpdate==false){if((RestartDelayedFirstUpdateTime!=FromDate)|| RestartDelayedFirstUpdateTime!=DateTime.MinValue){RestartDelayedAttempts=0;}}break;}
// Setting RestartDelayed persists the flag. Restarting the timer is what allows the handler to
// fire; that handler stops its timer once the flag clears.
DateTime timeNow=DateTime.Now;restartDelayedNotificationTime=timeNow+delayTime;RestartDelayed=true;restartTimer.Start();}
}catch(Exception ex){
// Errors are logged only, so a failure leaves the restart timer stopped.
Utilities.Logger.DefaultInstance.TryLog(this,ex);}
}[MethodImpl(MethodImplOptions.NoInlining)]public void AppRunningDelayNotification(TimeSpan delayTime){try {lock (syncRoot) {appRunningTimer.Stop();DateTime FromDate = new DateTime(1753, 01, 01, 0, 0, 0);Boolean firstTimeUpdate = false;if((AppRunningDelayedAttempts==3)){
// Mirrors the restart logic, using the app-running counter and its own first-postponement time.
if((AppRunningDelayedFirstUpdateTime==FromDate)|| AppRunningDelayedFirstUpdateTime==DateTime.MinValue)
{AppRunningDelayedFirstUpdateTime=DateTime.Now;firstTimeUpdate=true;}}
// Same day-to-attempts table as the restart path. For example, 3 days after the first stamp the
// counter becomes 0.
TimeSpan numHoursInReg=DateTime.Now-AppRunningDelayedFirstUpdateTime;switch(numHoursInReg.Days){case 0:AppRunningDelayedAttempts=3;break;case 1:AppRunningDelayedAttempts=2;break;case 2:AppRunningDelayedAttempts=1;break;case 3:AppRunningDelayedAttempts=0;break;default:if(firstTimeUpdate==false){if((AppRunningDelayedFirstUpdateTime!=FromDate)|| AppRunningDelayedFirstUpdateTime!=DateTime.MinValue){AppRunningDelayedAttempts=0;}}break;}
// The app-running postponement is flagged only while no restart postponement is pending. The timer
// still starts, but its handler does nothing while the flag is false and then stops the timer.
DateTime timeNow=DateTime.Now;appRunningDelayedNotificationTime=timeNow + delayTime;if(RestartDelayed == false){AppRunningDelayed=true;}appRunningTimer.Start();}
}catch(Exception ex){
// As in the restart path, an exception leaves the app-running timer stopped.
Utilities.Logger.DefaultInstance.TryLog(this,ex);}
}[MethodImpl(MethodImplOptions.NoInlining)]public void ResumeSchedule(){Delayed=false;}[MethodImpl(MethodImplOptions.NoInlining)]public void RestartResumeSchedule(){RestartDelayed=false;}[MethodImpl(MethodImplOptions.NoInlining)]public void AppRunningResumeSchedule(){AppRunningDelayed=false;}[MethodImpl(MethodImplOptions.NoInlining)]private void ResetToDefaults(){
// Builds a random weekly schedule, which spreads different installations across the working week
// and daytime hours.
Utilities.Logger.DefaultInstance.TryLog(this,Utilities.LogMessages.GetLogMessage("DefaultValuesReset"));
// GenerateRandomNumber returns a value within [min, max], inclusive at both ends. It reads four
// random bytes as an Int32, clears the sign bit, and takes the remainder modulo the range size.
// For example, min 1 and max 5 gives x % 5 + 1. A draw of 1 casts to DayOfWeek.Monday and 5 to
// Friday.
try {Remoting.ScheduleInfo scheduleInfo=new Remoting.ScheduleInfo();int randomNum=GenerateRandomNumber(1, 5);
// The hour is drawn from 9 through 16, so the start time falls between 09:00 and 16:59.
scheduleInfo.DayOfWeek=(DayOfWeek)randomNum;int rHour=GenerateRandomNumber(9, 16);
scheduleInfo.Hour=rHour;int rMinutes=GenerateRandomNumber(0, 59);
// The week index is drawn from 0 through 3 and cast to WeekOfMonth. Only Monthly schedules use it.
scheduleInfo.Minute=rMinutes;int rWeekOfMonth=GenerateRandomNumber(0, 3);
// Assigning Schedule computes NextScheduleTime, clears all three delay flags and saves. The
// setters that follow each save again.
scheduleInfo.WeekOfMonth=(Remoting.WeekOfMonth)rWeekOfMonth;scheduleInfo.Type=Remoting.ScheduleType.Weekly;Schedule=scheduleInfo;RestartDelayedAttempts=3;AppRunningDelayedAttempts=3;DefaultScheduleTypeRequired=false;}
catch(Exception ex){
// On failure, the earlier schedule and counters stay as they were.
Utilities.Logger.DefaultInstance.TryLog(this, Utilities.LogMessages.GetLogMessage("DefaultValuesFailedReset"));Utilities.Logger.DefaultInstance.TryLog(this,ex);
}}[MethodImpl(MethodImplOptions.NoInlining)]private static int GenerateRandomNumber(Int32 min, Int32 max){RandomNumberGenerator rnd = RandomNumberGenerator.Create();byte[] rdbytes = new byte[16];rnd.GetBytes(rdbytes);int gennum2 = BitConverter.ToInt32(rdbytes, 0) & Int32.MaxValue;return (gennum2 % (max - min + 1)) + min;}[MethodImpl(MethodImplOptions.NoInlining)]private void OnScheduleTimerElapsed(Object sender,System.Timers.ElapsedEventArgs eventArgs){try {scheduleTimer.Stop();DateTime timeNow=DateTime.Now;if(delayed){if(timeNow+TimeSpan.FromSeconds(1)>=delayedNotificationTime){OnScheduleElapsed();Delayed=false;}}else{Remoting.ScheduleType scheduleType=schedule.Type;if((scheduleType==Remoting.ScheduleType.Daily||scheduleType==Remoting.ScheduleType.Weekly||scheduleType==Remoting.ScheduleType.Monthly))
{if(lastCheckTime<schedule.NextScheduleTime&&timeNow>schedule.NextScheduleTime){
// A scheduled run fires only once its time has passed and no check has happened since that time.
// The next time is computed and saved before the event is raised, so a throwing handler still
// moves the schedule forward. Example: next run at 09:15, tick at 09:15:40, last check the day
// before. This fires, and a Daily schedule moves to the following day at 09:15.
Utilities.Logger.DefaultInstance.TryLog(this,"UpdateScheduler::OnTrigger: The update schedule of type "+schedule.Type.ToString()+" has been triggered.");lastCheckTime= timeNow;schedule.NextScheduleTime=CalculateNextScheduleTime(schedule);SaveSettings();OnScheduleElapsed();}}}
}catch(Exception ex){
// The finally block restarts the timer while a postponement is pending or a schedule type is set.
// Otherwise the timer stays stopped until the Schedule setter or Start runs. The restart handler
// fires when the current time plus one second reaches the deadline. This slack makes a deadline
// that is less than a second away count as reached.
Utilities.Logger.DefaultInstance.TryLog(this,"UsExceptionOnTrigger");Utilities.Logger.DefaultInstance.TryLog(this,ex);}finally{if(delayed||schedule.Type!=Remoting.ScheduleType.None){scheduleTimer.Start();}}}[MethodImpl(MethodImplOptions.NoInlining)]private void OnRestartTimerElapsed(Object sender,System.Timers.ElapsedEventArgs eventArgs){try {restartTimer.Stop();DateTime timeNow=DateTime.Now;if(restartDelayed){if(timeNow + TimeSpan.FromSeconds(1)>=restartDelayedNotificationTime){OnRestartScheduleElapsed();RestartDelayed=false;}}}
catch(Exception ex){
// The restart timer keeps ticking only while its postponement is pending. After firing, the flag
// is cleared and the timer stays off. The app-running handler follows the same pattern.
Utilities.Logger.DefaultInstance.TryLog(this,"UsExceptionOnTrigger");Utilities.Logger.DefaultInstance.TryLog(this,ex);}finally{if(restartDelayed==true){restartTimer.Start();}}}[MethodImpl(MethodImplOptions.NoInlining)]private void OnAppRunningTimerElapsed(Object sender,System.Timers.ElapsedEventArgs eventArgs){try {appRunningTimer.Stop();DateTime timeNow=DateTime.Now;if(appRunningDelayed==true){if(timeNow+TimeSpan.FromSeconds(1)>=appRunningDelayedNotificationTime){OnAppRunningScheduleElapsed();AppRunningDelayed=false;}}}
catch(Exception ex){
// Daily takes today's date at the scheduled hour and minute, with the seconds carried over from
// the previous NextScheduleTime. A time that is not strictly in the future moves one day ahead.
// Example: at 14:30 a 09:15 schedule gives tomorrow at 09:15.
Utilities.Logger.DefaultInstance.TryLog(this,"UsExceptionOnTrigger");Utilities.Logger.DefaultInstance.TryLog(this,ex);}finally{if(appRunningDelayed==true){appRunningTimer.Start();}}}[MethodImpl(MethodImplOptions.NoInlining)]private DateTime CalculateNextScheduleTime(Remoting.ScheduleInfo scheduleInfo){DateTime nextUpdateTimespan = DateTime.Now;try {if(Remoting.ScheduleType.Daily==scheduleInfo.Type){nextUpdateTimespan=new DateTime(nextUpdateTimespan.Year,nextUpdateTimespan.Month,nextUpdateTimespan.Day,scheduleInfo.Hour,scheduleInfo.Minute,scheduleInfo.NextScheduleTime.Second);if(nextUpdateTimespan<=DateTime.Now){nextUpdateTimespan=nextUpdateTimespan.AddDays(1);}
// Weekly finds which weekday occurrence of the month today falls in, as (day − 1) / 7; for
// example, the 17th gives index 2. It takes that occurrence of the scheduled weekday this month
// and adds seven days if that time is not in the future.
Utilities.Logger.DefaultInstance.TryLog(this,Utilities.LogMessages.GetLogMessage("UsDailyTime")+nextUpdateTimespan.ToString());}else if(Remoting.ScheduleType.Weekly==scheduleInfo.Type){int dayInNum=(nextUpdateTimespan.Day-1)/7;Remoting.WeekOfMonth weekInMonth=(Remoting.WeekOfMonth)dayInNum;nextUpdateTimespan=GetScheduledDayInMonth(scheduleInfo.DayOfWeek,weekInMonth,0);if(nextUpdateTimespan<=DateTime.Now){nextUpdateTimespan=nextUpdateTimespan.AddDays(7);}
// Monthly takes the requested weekday occurrence in this month, or in next month once this month's
// has passed.
Utilities.Logger.DefaultInstance.TryLog(this,Utilities.LogMessages.GetLogMessage("UsWeeklyTime")+nextUpdateTimespan.ToString());}else if(Remoting.ScheduleType.Monthly==scheduleInfo.Type){nextUpdateTimespan=GetScheduledDayInMonth(scheduleInfo.DayOfWeek,scheduleInfo.WeekOfMonth,0);if(nextUpdateTimespan<=DateTime.Now){nextUpdateTimespan=GetScheduledDayInMonth(scheduleInfo.DayOfWeek,scheduleInfo.WeekOfMonth,1);}
Utilities.Logger.DefaultInstance.TryLog(this,Utilities.LogMessages.GetLogMessage("UsMonthlyTime")+nextUpdateTimespan.ToString());}
}catch(Exception ex){
// If the calculation throws, the previous NextScheduleTime is kept, so the schedule does not jump.
Utilities.Logger.DefaultInstance.TryLog(this,"UsExceptionCalculating");Utilities.Logger.DefaultInstance.TryLog(this,ex);nextUpdateTimespan=scheduleInfo.NextScheduleTime;}
// GetScheduledDayInMonth reads hour, minute and seconds from the schedule field, not from the
// argument, so the field must be assigned first, as the Schedule setter does. It walks the days of
// the target month and counts matches of the weekday from zero. It returns the match whose count
// equals weekOfMonth. If a non-matching occurrence has fewer than seven days left in the month, it
// returns that day plus seven instead.
return nextUpdateTimespan;}[MethodImpl(MethodImplOptions.NoInlining)]private DateTime GetScheduledDayInMonth(DayOfWeek dayOfWeek,Remoting.WeekOfMonth weekOfMonth,Int32 noOfMonth){DateTime nextSchedule = DateTime.Now.AddMonths(noOfMonth);int numDaysInMonth = DateTime.DaysInMonth(nextSchedule.Year, nextSchedule.Month);Remoting.WeekOfMonth currentWeek = 0;for(int i = 1; i <= numDaysInMonth; i++){DateTime dateInCal=new DateTime(nextSchedule.Year,nextSchedule.Month,i,schedule.Hour,schedule.Minute,schedule.NextScheduleTime.Second);if(dateInCal.DayOfWeek==dayOfWeek){if(currentWeek==weekOfMonth){nextSchedule=dateInCal;break;}else if((numDaysInMonth-dateInCal.Day)<7){nextSchedule=dateInCal.AddDays(7);break;}
else{currentWeek=currentWeek+1;}}}
// If the loop picks no day, the result is the current time shifted by noOfMonth months.
return nextSchedule;}[MethodImpl(MethodImplOptions.NoInlining)]private void Dispose(Boolean disposing){if (!disposed)
{ if (disposing)
 { scheduleTimer.Dispose(); }
// The explicit Dispose path disposes the schedule timer. The finalizer path only sets the flag,
// leaving managed objects alone. Either way the flag makes repeated calls do nothing.
disposed=true;}}[MethodImpl(MethodImplOptions.NoInlining)]public void Dispose(){Dispose(true); GC.SuppressFinalize(this);}[MethodImpl(MethodImplOptions.NoInlining)]~UpdateScheduler(){Dispose(false);}}}
