/*
 * Event data that reports a status as any enum value and whether a stop is required; the private
 * setters fix both at construction.
 */
namespace Torlalor.INSITE.FAT
{
    using System;

    public class FATStatusUpdatedEventArgs : EventArgs
    {
        private Enum statusId;
        private bool isStopRequired;

        public Enum StatusId
        {
            get { return statusId; }
            private set { statusId = value; }
        }

        public bool IsStopRequired
        {
            get { return isStopRequired; }
            private set { isStopRequired = value; }
        }

        public FATStatusUpdatedEventArgs(Enum statusId, bool isStopRequired) : base()
        {
            StatusId = statusId;
            IsStopRequired = isStopRequired;
        }

        /// <summary>
        /// This form sets IsStopRequired to true, so a caller must use the two-argument form to
        /// report a status without asking for a stop.
        /// </summary>
        public FATStatusUpdatedEventArgs(Enum statusId) : this(statusId, true) { }
    }
}
