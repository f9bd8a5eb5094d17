/*
 * A fault type built from a native fault pointer that adds nothing beyond the base Fault.
 */
using Disposal;

namespace PFCWrapper
{
    public class TorlalorFault : Fault
    {
        public unsafe TorlalorFault(NativeFault* fault) : base(fault)
        {
        }
    }
}
