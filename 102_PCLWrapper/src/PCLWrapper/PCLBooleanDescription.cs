/*
 * Holds a pointer to a native boolean description but offers no accessors over it.
 */
using Disposal;

namespace PCLWrapper
{
    public class PCLBooleanDescription : PCLTypeDescription
    {
        private unsafe NativeBooleanDescription* ptr;
    }
}
