/*
 * Carries the settings of a write by address task: a target address, a data length, the byte sizes
 * for each, a repeat count, a delay and an error code. The constructor fills all seven fields at
 * once, and the properties then read or replace them one by one without validation or
 * cross-checks.
 */
namespace Nemesis
{
    /// <summary>
    /// Class containing parameters used with Write By Address command
    /// </summary>

    public class WriteByAddressTaskParameters : BaseTaskParameters
    {
        public uint Address
        {
            get => address;
            set
            {
                address = value;
            }
        }

        public uint DataLength
        {
            get => dataLength;
            set
            {
                dataLength = value;
            }
        }

        /// <summary>
        /// Held apart from Address; nothing here ties this size to the value of Address, so an
        /// address wider than the stated size is kept as given.
        /// </summary>
        public byte AddressSize
        {
            get => addressSize;
            set
            {
                addressSize = value;
            }
        }

        public byte LengthSize
        {
            get => lengthSize;
            set
            {
                lengthSize = value;
            }
        }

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
        /// Fields are assigned in a different order than the parameters arrive, but each argument
        /// goes to its own matching field, so the order has no effect.
        /// </summary>
        public WriteByAddressTaskParameters(uint address, uint dataLength, byte addressSize, byte lengthSize, int repeatCount, uint delay, ErrorCode errorCode)
        {
            this.address = address;
            this.addressSize = addressSize;
            this.dataLength = dataLength;
            this.delay = delay;
            this.lengthSize = lengthSize;
            this.repeatCount = repeatCount;
            this.errorCode = errorCode;
        }

        private uint address;

        private uint dataLength;

        private byte addressSize;

        private byte lengthSize;

        private int repeatCount;

        private uint delay;

        private ErrorCode errorCode;
    }
}
