/*
 * Reads string length limits straight out of a native description through the pointer given to the
 * constructor, using fixed byte offsets.
 */
using Disposal;

namespace PCLWrapper
{
    public class PCLStringValueDescription : PCLTypeDescription
    {
        private unsafe NativeStringValueDescription* ptr;

        /// <summary>
        /// Only the pointer is stored, so the native struct must stay valid for as long as the
        /// getters are called.
        /// </summary>
        public unsafe PCLStringValueDescription(NativeStringValueDescription* description)
        {
            ptr = description;
        }

        public unsafe ushort getMaxCharCount()
        {
            // The maximum is the 16-bit value at byte offset 10, just after the minimum at offset
            // 8.
            return *(ushort*)((byte*)ptr + 10);
        }

        public unsafe ushort getMinCharCount()
        {
            return *(ushort*)((byte*)ptr + 8);
        }
    }
}
