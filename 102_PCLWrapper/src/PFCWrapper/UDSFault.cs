/*
 * A fault type built from a native fault pointer that adds nothing beyond the base Fault.
 */
using Disposal;

namespace PFCWrapper
{
    public class UDSFault : Fault
    {
        public unsafe UDSFault(NativeFault* fault) : base(fault)
        {
        }
    }
}
