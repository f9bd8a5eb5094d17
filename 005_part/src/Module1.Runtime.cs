using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

/// <summary>
/// The members Module1 calls that the decompiled piece lacks: native functions of the module's
/// native half (the response constructors, string and stream helpers, the module's start-up and
/// exit steps), which are Windows code and not rebuilt, and the start-up state, lock and exit-list
/// helpers of the C runtime's managed part.
/// </summary>
internal partial class Module1
{
    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Y.G* yg(Y.G* response, uint count, Y.G.W* values, Y.aj status);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Y.H* aah(Y.H* response);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Y.m* aaq(Y.m* response, uint count, uint* parameterIds, Y.aj status, int detail);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Y.g* aak(Y.g* response, uint detail, Y.aj status);

    /// <summary>Whether the security data of a request is accepted for the simulator.</summary>
    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool abs(Y.Ya* handler, int simId, byte* securityData);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void yv(Y.X* value);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.ad* xk(std.ad* text, sbyte* data, uint size);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void aen(std.aw* stream);

    /// <summary>Whether the module has per-process initializers.</summary>
    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool anp();

    /// <summary>Whether the module has native initializers.</summary>
    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool anq();

    /// <summary>Initializes the default domain.</summary>
    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ant();

    /// <summary>Runs the module's initialization steps.</summary>
    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void aoh(Y.tg* exceptionRecord);

    /// <summary>Uninitializes the default domain once the last domain has gone.</summary>
    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void aok();

    /// <summary>The per-process initializers have run.</summary>
    internal static bool vo;

    /// <summary>The native initializers have run.</summary>
    internal static bool vv;

    /// <summary>The native C runtime was started from here, so it is also stopped from here.</summary>
    internal static bool vs;

    /// <summary>The default domain has work to undo.</summary>
    internal static bool vm;

    /// <summary>The number of domains the module is initialized in.</summary>
    internal static int vp;

    internal static Y.tk __scrt_current_native_startup_state;

    /// <summary>The DllMain reason in progress; none at first.</summary>
    internal static uint __scrt_native_dllmain_reason = uint.MaxValue;

    // The process exit list's begin and end, encoded. They are held as void* because Mono's JIT
    // aborts on any method that touches a pointer to a function pointer.
    internal static unsafe void* wf;

    internal static unsafe void* wj;

    internal static uint wg;

    /// <summary>Stores value as the lock object, creating its handle on first use.</summary>
    [SecurityCritical]
    internal static unsafe void aox(object value)
    {
        if (lockHandle == null)
        {
            lockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
        }
        else
        {
            GCHandle handle = (GCHandle)GetLock();
            handle.Target = value;
        }
    }

    /// <summary>The lock object, or null when there is none.</summary>
    [SecurityCritical]
    internal static object aoy()
    {
        ValueType handle = GetLock();
        return handle == null ? null : ((GCHandle)handle).Target;
    }

    /// <summary>Frees the lock's handle.</summary>
    [SecurityCritical]
    internal static unsafe void aoz()
    {
        ValueType handle = GetLock();
        if (handle != null)
        {
            ((GCHandle)handle).Free();
            lockHandle = null;
        }
    }

    /// <summary>Runs the process exit list.</summary>
    [SecurityCritical]
    internal static unsafe void _exit_callback()
    {
        RunExitList(ref wf, ref wj, ref wg);
    }

    /// <summary>Runs the domain exit list.</summary>
    [SecurityCritical]
    internal static unsafe void _app_exit_callback()
    {
        void* begin = __onexitbegin_app_domain;
        void* end = __onexitend_app_domain;
        RunExitList(ref begin, ref end, ref __exit_list_size_app_domain);
        __onexitbegin_app_domain = (delegate*<void>*)begin;
        __onexitend_app_domain = (delegate*<void>*)end;
    }

    /// <summary>
    /// Calls the functions _atexit_helper added, last first, then frees the list. A list that was
    /// never created (size 0) is left alone.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void RunExitList(ref void* begin_e, ref void* end_e, ref uint size)
    {
        if (size == 0u)
        {
            return;
        }
        void** begin = (void**)DecodePointer(begin_e);
        void** end = (void**)DecodePointer(end_e);
        while (--end >= begin)
        {
            delegate*<void> func = (delegate*<void>)*end;
            *end = null;
            if (func != null)
            {
                func();
            }
        }
        Marshal.FreeHGlobal(new IntPtr(begin));
        begin_e = null;
        end_e = null;
        size = 0u;
    }
}
