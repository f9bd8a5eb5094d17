/*
 * Holds a pointer to a native dynamic description but offers no accessors over it.
 */
using Disposal;

namespace PCLWrapper
{
    public class PCLDynamicDescription : PCLTypeDescription
    {
        private unsafe NativeDynamicDescription* ptr;
    }
}
