using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Disposal
{
    // Native records of the PCL library as the wrappers read them (offsets in bytes). A native
    // record lives in unmanaged memory (Marshal.AllocHGlobal); the first 8 bytes are the native
    // header.

    /// <summary>pcl value: header only; the kinds below keep their data from offset 8.</summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct xJ
    {
    }

    /// <summary>Integer value: the int at offset 8.</summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct Qk
    {
    }

    /// <summary>Unsigned integer value: the 32 bits at offset 8.</summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct QQ
    {
    }

    /// <summary>Enumeration value: its number (int) at offset 8.</summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct Qe
    {
    }

    /// <summary>
    /// Native string (24 bytes): the characters inline in the first 16 bytes while the capacity
    /// (offset 20) is below 16, else a pointer to them there; the length at offset 16.
    /// </summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    public struct NativeStringBuffer
    {
    }

    /// <summary>Minimum (8), maximum (12), display format (16) and the units string (20).</summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 44)]
    public struct NativeUnsignedIntegerDescription
    {
    }

    /// <summary>Minimum (8) and maximum (10) character count, 16 bits each.</summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    public struct NativeStringValueDescription
    {
    }

    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct NativeBooleanDescription
    {
    }

    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct NativeDynamicDescription
    {
    }

    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct NativeFault
    {
    }

    /// <summary>
    /// The loaded RP1210 driver: a handle to the adapter's API object, here the code's own RP1210
    /// mock server (Briridex).
    /// </summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential)]
    internal struct DriverHandle
    {
        internal IntPtr api;
    }
}
