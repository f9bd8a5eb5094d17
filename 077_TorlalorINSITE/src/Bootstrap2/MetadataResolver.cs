/*
 * Resolves integer metadata tokens into runtime type and field handles against the first module of
 * the assembly that declares MetadataResolver. The static constructor captures that module handle
 * before any lookup runs, and the Instance slot can be checked for null and cast back.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Bootstrap2
{
    internal class MetadataResolver
    {
        internal static System.ModuleHandle ModuleHandle;

        internal static object Instance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle GetTypeHandle(int token) => MetadataResolver.ModuleHandle.GetRuntimeTypeHandleFromMetadataToken(token);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeFieldHandle GetFieldHandle(int token) => MetadataResolver.ModuleHandle.GetRuntimeFieldHandleFromMetadataToken(token);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MetadataResolver()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static MetadataResolver()
        {
            // Only module [0] of the declaring assembly is used, so tokens must belong to that
            // module.
            MetadataResolver.ModuleHandle = MetadataResolver.GetTypeFromHandle(typeof(MetadataResolver).TypeHandle).Assembly.GetModules()[0].ModuleHandle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsInstanceMissing() => MetadataResolver.Instance == null;

        /// <summary>
        /// A null Instance returns null; any other type throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static MetadataResolver GetInstance() => (MetadataResolver)MetadataResolver.Instance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle) => global::System.Type.GetTypeFromHandle(handle);

    }
}

internal class StartupInitializer
{
    /// <summary>
    /// Runs the JaPq6G1f0o call once, before StartupInitializer is first used.
    /// </summary>
    static StartupInitializer() => NativeInterop.InteropHelpers.JaPq6G1f0o();
}
