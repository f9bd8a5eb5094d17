using System;
using System.Globalization;

namespace Torlalor.INSITE.AftertreatmentDPFRegenerationAnalyzer
{
    /// <summary>
    /// Used to capture the events during the Analysis of an AFT history Log.
    /// 
    /// Stores the start and end time for each event.
    /// </summary>
    struct TimePeriod
    {

        /// <summary>
        /// StartTime
        /// </summary>
        public DateTime StartTime;
        /// <summary>
        /// EndTime
        /// </summary>
        public DateTime EndTime;

        /// <summary>
        /// Constructor for the struct TimePeriod
        /// </summary>
        /// <param name="startTimeStamp">
        /// Start timestamp following format = "MM/dd/yyyy hh:mm:ss:fff tt"
        /// Example input = "2/23/2012 11:26:45:000 AM"
        /// </param>
        /// <param name="duration">Time period string</param>
        /// <param name="format">format of the date passed as input</param>
        /// <exception cref="System.NotSupportedException">Thrown if the conversion cannot be completed
        /// because of a datatype consistency problem between the calling and the callee method
        ///</exception>
        public TimePeriod(string startTimeStamp, string duration, string format)
        {
            // Both fields are assigned inside the try block; any failure leaves the constructor by
            // throwing, so no half-built value is returned.
            try
            {
                // The timestamp must match the given format exactly, using the invariant culture.
                // For "2/23/2012 11:26:45:000 AM" that means a colon before the milliseconds.
                StartTime = DateTime.ParseExact(startTimeStamp, format, CultureInfo.InvariantCulture);
                // The end is the start plus the parsed duration. For example 11:26:45 AM plus
                // "00:10:00" gives 11:36:45 AM. A negative duration puts the end before the start.
                EndTime = StartTime.Add(Utilities.ConvertToTimeSpan(duration));
            }
            catch (Exception e)
            {
                throw new NotSupportedException("TimePeriod constructor threw an exception.", e);
            }
        }
    }

    /// <summary>
    /// Used to store the Event information
    /// </summary>
    struct EventInfo
    {
        /// <summary>
        /// The Id of the event
        /// </summary>
        public string Id;

        /// <summary>
        /// The timestamp for an event
        /// Example "2/23/2012 11:26:45:000 AM"
        /// </summary>
        public string TimeStamp;

        /// <summary>
        /// The description for the event
        /// </summary>
        public string Description;

        /// <summary>
        /// Clears the event info
        /// </summary>
        public void Clear()
        {
            // Clear resets the fields to empty strings, not null, so callers can compare against
            // String.Empty after clearing.
            Id = String.Empty;
            TimeStamp =String.Empty;
            Description =String.Empty;
        }
    }
}
