// Temporary declarations (helper COMMON) of types other helpers own; only what the common-layer
// parts call. The lead replaces them with their owners' types at merge.

namespace CONMANEVENTSLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Temporary: 099's connection-manager event interface (helper MISC brings 099 in), here
    /// without 099's [TypeIdentifier], which makes every other assembly that touches a type
    /// implementing it (tests, host program) fail with CS1748.
    /// </summary>
    [ComImport]
    [Guid("AF1FBD55-1C0C-4C25-B426-ECFF245CB956")]
    public interface IConnectionLostEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void ConnectionInterrupted();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void ConnectionRestored();
    }
}
