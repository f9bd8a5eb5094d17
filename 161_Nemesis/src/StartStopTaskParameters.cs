/*
 * Holds the settings for a start stop task as five mutable values that pass-through properties
 * read and write, with no checks on any of them.
 */
namespace Nemesis
{
    /// <summary>
    /// Class containing parameters used with Start stop SSC command
    /// </summary>   
    public class StartStopTaskParameters : BaseTaskParameters
    {
        /// <summary>
        /// Stored exactly as set; the type is int, so zero or negative counts are accepted here.
        /// </summary>
        public int RepeatCount
        {
            get => repeatCount;
            set
            {
                repeatCount = value;
            }
        }

        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                selectedIndex = value;
            }
        }

        public uint Delay
        {
            get => delay;
            set
            {
                delay = value;
            }
        }

        public ErrorCode ErrorCode
        {
            get => errorCode;
            set
            {
                errorCode = value;
            }
        }

        public int EventID
        {
            get => eventID;
            set
            {
                eventID = value;
            }
        }

        /// <summary>
        /// No constructor is declared, so each backing field starts at its type default (zero, or
        /// the default ErrorCode) until a setter runs.
        /// </summary>
        private int repeatCount;
        private int selectedIndex;
        private uint delay;
        private ErrorCode errorCode;
        private int eventID;
    }
}
