// The native types Module1 names. They are opaque to the managed code: it passes pointers to them to
// native functions, and reads the few fields it needs at fixed offsets (the x86 layout). A size is
// given only where the code reads past the start of a value or allocates it.
using System;
using System.Runtime.InteropServices;

namespace Y
{
    /// <summary>The status of a datalink response.</summary>
    internal enum aj
    {
        Success,
        Error,
        InvalidParameter,
        AccessDenied
    }

    /// <summary>The progress of one step of module initialization.</summary>
    internal enum tG
    {
        NotStarted
    }

    /// <summary>The native C runtime's startup state.</summary>
    internal enum tk
    {
        uninitialized
    }

    /// <summary>The request handler; the simulator id is at offset 8.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct Ya
    {
        /// <summary>A queued request.</summary>
        internal struct YJ { }
    }

    /// <summary>A read-parameters request: status byte at 20, count at 24, id array at 28.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct z { }

    /// <summary>A write-parameters request: count at 20, entries at 24, security data at 28.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct MM
    {
        /// <summary>One written value: the id, then the value.</summary>
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal struct MY { }
    }

    /// <summary>A command request.</summary>
    internal struct f { }

    /// <summary>Any request, as the response manager takes it.</summary>
    internal struct ae { }

    /// <summary>Any response.</summary>
    internal struct y { }

    /// <summary>The read-parameters response.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 44)]
    internal struct G
    {
        /// <summary>One read value: the id, then the value.</summary>
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal struct W { }
    }

    /// <summary>The busy response.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct H { }

    /// <summary>The write-parameters response.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 44)]
    internal struct m { }

    /// <summary>The command response.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 36)]
    internal struct g { }

    /// <summary>A native string: the characters (or a pointer to them) at 0, size at 16, capacity at 20.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct ai { }

    /// <summary>A byte buffer: data pointer at 8, size at 12.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct i { }

    /// <summary>The module's load-error record; it holds the root of the error message.</summary>
    internal struct tg
    {
        private IntPtr message;
    }

    /// <summary>A native GUID (16 bytes).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct Y2 { }

    internal struct ah { }
    internal struct E { }
    internal struct Mm { }
    internal struct Ml { }
    internal struct T { }
    internal struct YA { }
    internal struct k { }
    internal struct n { }
    internal struct Y7 { }
    internal struct YB { }
    internal struct YT { }
    internal struct YZ { }
    internal struct Mg { }
    internal struct Y6 { }
    internal struct MS { }
    internal struct Md { }
    internal struct Mh { }
    internal struct MO { }
    internal struct X { }
    internal struct tY { }
    internal struct tM { }
    internal struct tO { }
    internal struct Yz { }
    internal struct Mo { }
    internal struct Yn { }
    internal struct tE { }
    internal struct tn { }
    internal struct tT { }
    internal struct tK { }
    internal struct tQ { }
    internal struct tB { }
    internal struct OK { }
    internal struct OM { }

    /// <summary>The C++ module failed to load.</summary>
    internal class ts : Exception
    {
        internal ts(string message) : base(message) { }

        internal ts(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>Undoing a failed load failed too; both exceptions are kept.</summary>
    internal class to : ts
    {
        internal to(string message, Exception innerException, Exception nestedException) : base(message, innerException)
        {
            NestedException = nestedException;
        }

        internal Exception NestedException { get; }
    }

    /// <summary>Runs the module's uninitializers when the domain unloads or the process exits.</summary>
    internal class t4
    {
        internal static readonly t4 asy = new t4();

        internal void Y(EventHandler handler)
        {
            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit += handler;
        }
    }
}

namespace std
{
    /// <summary>A native string: the characters (or a pointer to them) at 0, size at 16, capacity at 20.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct ad { }

    /// <summary>A string buffer: mode bits at 56, state bits at 60.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 64)]
    internal struct ax { }

    internal struct ak { }
    internal struct al { }
    internal struct am { }
    internal struct an { }
    internal struct aw { }

    internal struct ao
    {
        internal struct _Bxty { }
    }
}

namespace RequestCode
{
    /// <summary>The managed details a request carries beside its native data.</summary>
    internal class SupportingInfo { }
}

// Native roots of managed objects: each holds a GCHandle in pointer form.
internal struct ap { private IntPtr handle; }
internal struct aq { private IntPtr handle; }
internal struct ar { private IntPtr handle; }
internal struct at { private IntPtr handle; }
internal struct au { private IntPtr handle; }
internal struct av { private IntPtr handle; }
internal struct ay { private IntPtr handle; }
