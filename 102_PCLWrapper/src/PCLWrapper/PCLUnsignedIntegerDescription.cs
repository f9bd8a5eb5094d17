/*
 * Reads the fields of a native unsigned-integer description through a stored pointer at fixed byte
 * offsets: minimum at 8, maximum at 12, display format at 16, and an inline units string buffer
 * from 20.
 */
using Disposal;

namespace PCLWrapper
{
    public class PCLUnsignedIntegerDescription : PCLTypeDescription
    {
        private unsafe NativeUnsignedIntegerDescription* ptr;

        public unsafe PCLUnsignedIntegerDescription(NativeUnsignedIntegerDescription* description)
        {
            ptr = description;
        }

        public unsafe uint getMaxValue()
        {
            // The value is read as a signed int and then cast; in an unchecked context the bits
            // carry over, so -1 becomes 4294967295.
            return (uint)(*(int*)((byte*)ptr + 12));
        }

        public unsafe uint getMinValue()
        {
            return (uint)(*(int*)((byte*)ptr + 8));
        }

        public unsafe PCLDisplayFormat_t getDisplayFormat()
        {
            return (PCLDisplayFormat_t)(*(int*)((byte*)ptr + 16));
        }

        public unsafe string getUnits()
        {
            // The units text sits inline in the struct, so the buffer's address is taken rather
            // than dereferenced.
            return Utils.ConvertString((NativeStringBuffer*)((byte*)ptr + 20));
        }
    }
}
