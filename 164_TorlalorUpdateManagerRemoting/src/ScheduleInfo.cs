/*
 * Serializable value type holding an update check schedule (recurrence kind, day, week, time and
 * next run), with enums naming the schedule kinds and the week within a month.
 */
namespace Torlalor.UpdateManager.Remoting
{
    using System;

    /// <summary>
    /// Serializable lets the struct be serialized by value.
    /// </summary>
    [Serializable]
    public struct ScheduleInfo
    {
        public WeekOfMonth WeekOfMonth;
        public DayOfWeek DayOfWeek;
        public int Hour;
        public int Minute;
        public ScheduleType Type;
        public DateTime NextScheduleTime;
        public bool AutomaticallyInstallUpdates;
        public int CountDownTime;
    }

    public enum ScheduleType
    {
        /// <summary>
        /// Manual is the first member, so it is 0 and a default ScheduleType.
        /// </summary>
        Manual,
        Daily,
        Weekly,
        Monthly,

        // The update service's name for Manual: no scheduled checks.
        None = Manual
    }

    public enum WeekOfMonth
    {
        First,
        Second,
        Third,
        Fourth
    }
}
