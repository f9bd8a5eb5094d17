/*
 * Packages a write by name task: a repeat count, a delay, an error code and a list of NameOffset
 * entries. The constructor fills them, and pass-through properties can replace them.
 */
using System.Collections.Generic;

namespace Nemesis
{
    /// <summary>
    /// Class containing parameters used with Write By Name
    /// </summary>
    public class WriteByNameTaskParameters : BaseTaskParameters
    {
        public int RepeatCount
        {
            get => repeatCount;
            set
            {
                repeatCount = value;
            }
        }

        /// <summary>
        /// The type is unsigned, so a negative delay cannot be stored; any uint value is kept as
        /// given.
        /// </summary>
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
        /// Hands back the stored list itself rather than a copy, so callers that edit it change
        /// this object's contents; null is stored without complaint.
        /// </summary>
        public List<NameOffset> ParameterList
        {
            get => parameterList;
            set
            {
                parameterList = value;
            }
        }

        public WriteByNameTaskParameters(int repeatCount, uint delay, List<NameOffset> parametersList, ErrorCode errorCode)
        {
            this.repeatCount = repeatCount;
            this.delay = delay;
            this.parameterList = parametersList;
            this.errorCode = errorCode;
        }

        private int repeatCount;
        private uint delay;
        private List<NameOffset> parameterList;
        private ErrorCode errorCode;
    }
}
