/*
 * Packages a write by ID task: a repeat count, a delay, an error code and a list of unsigned
 * 32-bit values. The constructor sets all four, and properties can replace them later.
 */
using System.Collections.Generic;

namespace Nemesis
{
    /// <summary>
    /// Class containing parameters used with Write By Id command
    /// All Data parameters are uint32 array
    /// </summary>
    public class WriteByIDTaskParameters : BaseTaskParameters
    {
        public int RepeatCount
        {
            get => repeatCount;
            set
            {
                repeatCount = value;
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

        /// <summary>
        /// Returns the same List instance that was passed in or set, so changes made through either
        /// reference are seen by both; null is accepted.
        /// </summary>
        public List<uint> ParameterList
        {
            get => parameterList;
            set
            {
                parameterList = value;
            }
        }

        /// <summary>
        /// Stores the caller's list reference rather than a copy, so later edits the caller makes
        /// to that list show up here.
        /// </summary>
        public WriteByIDTaskParameters(int repeatCount, uint delay, List<uint> parametersList, ErrorCode errorCode)
        {
            this.repeatCount = repeatCount;
            this.delay = delay;
            this.parameterList = parametersList;
            this.errorCode = errorCode;
        }

        private int repeatCount;
        private uint delay;
        private List<uint> parameterList;
        private ErrorCode errorCode;
    }
}
