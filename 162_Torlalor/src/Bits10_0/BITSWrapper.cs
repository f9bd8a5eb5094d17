/*
 * Declares the managed forms of the Windows Background Intelligent Transfer Service (BITS) COM
 * types that the update manager passes across interop. These are enums for job type, proxy use and
 * authentication, structs laid out to match their native counterparts, and the callback interface
 * BITS invokes on job events. The types hold no logic, so their correctness depends on numeric
 * values, field order and packing matching the native definitions.
 */
using System;
using System.Runtime.InteropServices;

namespace Bits10_0
{
    //
    // ==========================================
    // ENUMS
    // ==========================================
    //
    [TypeIdentifier("9FD340E7-BB7E-46E6-B912-C6D0894F9AC9", "Bits10_0.BG_JOB_TYPE")]
    public enum BG_JOB_TYPE
    {
        /// <summary>
        /// Values cross the COM boundary as plain integers, so BITS receives each member's number,
        /// not its name.
        /// </summary>
        BG_JOB_TYPE_DOWNLOAD = 0,
        BG_JOB_TYPE_UPLOAD = 1,
        BG_JOB_TYPE_UPLOAD_REPLY = 2
    }

    [TypeIdentifier("9FD340E7-BB7E-46E6-B912-C6D0894F9AC9", "Bits10_0.BG_JOB_PROXY_USAGE")]
    public enum BG_JOB_PROXY_USAGE
    {
        BG_JOB_PROXY_USAGE_PRECONFIG = 0,
        BG_JOB_PROXY_USAGE_NO_PROXY = 1,
        BG_JOB_PROXY_USAGE_OVERRIDE = 2,
        BG_JOB_PROXY_USAGE_AUTODETECT = 3
    }

    [TypeIdentifier("9FD340E7-BB7E-46E6-B912-C6D0894F9AC9", "Bits10_0.BG_AUTH_TARGET")]
    public enum BG_AUTH_TARGET
    {
        /// <summary>
        /// Numbering starts at 1, so a zero-initialised value such as
        /// default(BG_AUTH_CREDENTIALS).Target matches no named member.
        /// </summary>
        BG_AUTH_TARGET_SERVER = 1,
        BG_AUTH_TARGET_PROXY = 2
    }

    [TypeIdentifier("9FD340E7-BB7E-46E6-B912-C6D0894F9AC9", "Bits10_0.BG_AUTH_SCHEME")]
    public enum BG_AUTH_SCHEME
    {
        BG_AUTH_SCHEME_BASIC = 1,
        BG_AUTH_SCHEME_DIGEST = 2,
        BG_AUTH_SCHEME_NTLM = 3,
        BG_AUTH_SCHEME_NEGOTIATE = 4,
        BG_AUTH_SCHEME_PASSPORT = 5
    }

    //
    // ==========================================
    // STRUCTS
    // ==========================================
    //
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    [TypeIdentifier("9FD340E7-BB7E-46E6-B912-C6D0894F9AC9", "Bits10_0.GUID")]
    public struct GUID
    {
        public uint Data1;
        public ushort Data2;
        public ushort Data3;
        /// <summary>
        /// ByValArray with SizeConst 8 embeds the bytes inline, giving the 4+2+2+8 = 16-byte
        /// layout, so the array is expected to hold exactly eight bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] Data4;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    [TypeIdentifier("9FD340E7-BB7E-46E6-B912-C6D0894F9AC9", "Bits10_0.BG_BASIC_CREDENTIALS")]
    public struct BG_BASIC_CREDENTIALS
    {
        /// <summary>
        /// LPWStr makes the marshaller pass each string as a pointer to a null-terminated UTF-16
        /// copy, so natively the struct holds two pointers.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)] public string UserName;
        [MarshalAs(UnmanagedType.LPWStr)] public string Password;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    [TypeIdentifier("9FD340E7-BB7E-46E6-B912-C6D0894F9AC9", "Bits10_0.BG_AUTH_CREDENTIALS")]
    public struct BG_AUTH_CREDENTIALS
    {
        public BG_AUTH_TARGET Target;
        public BG_AUTH_SCHEME Scheme;
        public BG_BASIC_CREDENTIALS Credentials;
    }

    /// <summary>
    /// A union: every field starts at offset 0, so only the field matching the property being set
    /// is meaningful. Assigning Dword = 5 on a fresh value makes Uint64 read 5 on little-endian
    /// hardware.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 16)]
    [TypeIdentifier("9FD340E7-BB7E-46E6-B912-C6D0894F9AC9", "Bits10_0.BITS_JOB_PROPERTY_VALUE")]
    public struct BITS_JOB_PROPERTY_VALUE
    {
        [FieldOffset(0)] public uint Dword;
        [FieldOffset(0)] public int Enable;
        [FieldOffset(0)] public ulong Uint64;
        [FieldOffset(0)] public BG_AUTH_TARGET Target;
    }


    //
    // ==========================================
    // CALLBACK INTERFACE
    // ==========================================
    //

    [ComImport]
    [Guid("97EA99C7-0186-4AD4-8DF9-C5B4E0ED6B22")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifier]
    public interface IBackgroundCopyCallback
    {
        /// <summary>
        /// BITS calls these through vtable slots in declaration order, so the three methods must
        /// keep this order and these signatures.
        /// </summary>
        void JobTransferred(
            [In, MarshalAs(UnmanagedType.Interface)] IBackgroundCopyJob pJob);

        void JobError(
            [In, MarshalAs(UnmanagedType.Interface)] IBackgroundCopyJob pJob,
            [In, MarshalAs(UnmanagedType.Interface)] IBackgroundCopyError pError);

        void JobModification(
            [In, MarshalAs(UnmanagedType.Interface)] IBackgroundCopyJob pJob,
            [In] uint dwReserved);
    }
}
