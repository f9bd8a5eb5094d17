using System;
using Torlalor.UpdateManager.Remoting;
using Torlalor.UpdateManager.Utilities;

namespace Torlalor.UpdateManager.UpdateProcess
{
    /// <summary>
    /// The update schedule as the update service holds it, read when this is made. While the
    /// service cannot be reached, the default schedule: manual, no automatic installation.
    /// </summary>
    internal class UpdateScheduleInfo
    {
        public ScheduleInfo scheduleInfo;

        public UpdateScheduleInfo()
        {
            scheduleInfo = new ScheduleInfo();
            IUpdateScheduler scheduler = null;
            try
            {
                scheduler = RemotingProvider.GetProvider<IUpdateScheduler>();
                scheduleInfo = scheduler.Schedule;
            }
            catch (Exception ex)
            {
                Logger.DefaultInstance.TryLog(this, ex);
            }
            finally
            {
                IDisposable disposable = scheduler as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }
    }
}
