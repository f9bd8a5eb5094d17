/*
 * Provides an empty static method that remains a genuine call.
 */
using System.Runtime.CompilerServices;

namespace NoOp
{
    internal partial class NoOpHelper
    {
        /// <summary>
        /// NoInlining stops the JIT from inlining away this empty call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DoNothing() { }
    }
}
