/*
 * A fault type built from a native fault pointer, with a virtual SetSource that does nothing
 * unless a subclass overrides it.
 */
using Disposal;

namespace PFCWrapper
{
    public class PublicFault : Fault
    {
        public unsafe PublicFault(NativeFault* fault) : base(fault)
        {
        }

        public virtual void SetSource(uint nDTCSource)
        {
        }
    }
}
