/*
 * Static helpers that let managed request handling and module startup work on native C and C++
 * objects through raw pointers. Platform-invoke declarations cover the C runtime, the C++ standard
 * library, Windows kernel and certificate APIs, and the core library. Byte-offset helpers read and
 * release native std strings and string buffers. Three request handlers use ConnectionManager to
 * read parameter values, write them, or accept commands, and answer with a native response object
 * built in a malloc block. GCHandle slot helpers keep managed objects reachable from native
 * structures and must be allocated before use and freed last. The startup and unload code shares
 * the fixed-address state fields, a reference-counted lock and encoded exit lists, so
 * InitializeLock must run before _atexit_helper can add entries.
 */
using System;

using System.Collections.Generic;

using NCalc;

using RequestCode;

using System.Diagnostics;

using System.Runtime.CompilerServices;

using System.Runtime.ConstrainedExecution;

using System.Runtime.InteropServices;

using System.Security;

using System.Threading;

internal partial class Module1
{
    /// <summary>
    /// Startup stage marker for per-process work; ResetPerProcessState puts it back to
    /// Y.tG.NotStarted. FixedAddressValueType keeps each of these statics at one address for the
    /// life of the process, so native code can hold a pointer to it.
    /// </summary>
    [FixedAddressValueType]
    internal static Y.tG perProcessState;

    /// <summary>
    /// Guard flag for DomainUnload. Interlocked.Exchange sets it to 1 and returns the old value, so
    /// only the first unload that sees 0 runs the teardown and later unload events do nothing.
    /// ResetUninitialized clears it.
    /// </summary>
    [FixedAddressValueType]
    internal static int uninitialized;

    /// <summary>
    /// Startup stage marker for per-app-domain work; ResetPerAppDomainState returns it to
    /// Y.tG.NotStarted.
    /// </summary>
    [FixedAddressValueType]
    internal static Y.tG perAppDomainState;

    /// <summary>
    /// While this is 0, DomainUnload skips all teardown. ResetInitialized sets it back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int initialized;

    /// <summary>
    /// Startup stage marker for native work; ResetNativeState returns it to Y.tG.NotStarted.
    /// </summary>
    [FixedAddressValueType]
    internal static Y.tG nativeState;

    /// <summary>
    /// Cleared by ResetIsDefaultDomain.
    /// </summary>
    [FixedAddressValueType]
    internal static bool isDefaultDomain;

    /// <summary>
    /// Startup stage marker reset to Y.tG.NotStarted by ResetVtablesState.
    /// </summary>
    [FixedAddressValueType]
    internal static Y.tG vtablesState;

    /// <summary>
    /// Pointer one past the last entry of the app-domain exit list, stored in EncodePointer form.
    /// It equals __onexitbegin_app_domain while the list is empty, which is how
    /// _initatexit_app_domain leaves it.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Raw GCHandle value for the lock object as GetLock reads it. When it is null, GetLock returns
    /// null. SetLock clears it before it passes the new object to aox.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* lockHandle;

    /// <summary>
    /// Count of InitializeLock/AddLockReference calls not yet matched by RemoveLockReference.
    /// AddLockReference resets it to 0 when it creates the lock, and the drop back to 0 triggers
    /// aoz.
    /// </summary>
    [FixedAddressValueType]
    internal static int lockRefCount;

    /// <summary>
    /// Capacity of the app-domain exit list counted in entries, not bytes. _initatexit_app_domain
    /// sets 32 for its 128-byte block, at 4 bytes per entry.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Start of the app-domain exit list, stored in EncodePointer form; it must be decoded before
    /// it is used.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// DecodePointer and EncodePointer keep the exit-list pointers encoded while they are stored.
    /// _atexit_helper decodes both ends before use and re-encodes them after each change, and the
    /// init methods store only encoded values.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    public static extern unsafe void* DecodePointer(void* _Ptr);

    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static extern unsafe void* EncodePointer(void* _Ptr);

    /// <summary>
    /// _invalid_parameter_noinfo_noreturn is the CRT invalid-parameter report. Allocate calls it
    /// when malloc returns null, and Deallocate calls it when a large block's header fails its
    /// checks.
    /// </summary>
    [DllImport("ucrtbase.dll", EntryPoint = "_invalid_parameter_noinfo_noreturn", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo_noreturn();

    /// <summary>
    /// Both delete overloads bind to free. The size argument matches the sized-release calls in
    /// Deallocate and StringTidy, but free reads only the block pointer.
    /// </summary>
    [DllImport("msvcrt.dll", EntryPoint = "free", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* block, uint size);

    [DllImport("msvcrt.dll", EntryPoint = "free", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* block);

    [DllImport("vcruntime140.dll", EntryPoint = "__std_exception_copy", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __std_exception_copy(Y.Mm* source, Y.Mm* destination);

    /// <summary>
    /// These are the standard C++ length_error and bad_alloc throw helpers. ThrowBadArrayNewLength
    /// routes byte counts that overflow to ThrowBadAlloc.
    /// </summary>
    [DllImport("msvcp140.dll", EntryPoint = "?_Xlength_error@std@@YAXPBD@Z", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ThrowLengthError(sbyte* message);

    [DllImport("msvcp140.dll", EntryPoint = "?_Xbad_alloc@std@@YAXXZ", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ThrowBadAlloc();

    [DllImport("msvcrt.dll", EntryPoint = "malloc", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(uint size);

    [DllImport("msvcrt.dll", EntryPoint = "memmove", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memmove(void* destination, void* source, uint count);

    /// <summary>
    /// Both DeleteArray overloads bind to free as well. HandleReadParametersRequest uses
    /// DeleteArray to release its first value array before it builds the failure list.
    /// </summary>
    [DllImport("msvcrt.dll", EntryPoint = "free", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteArray(void* block, uint size);

    [DllImport("vcruntime140.dll", EntryPoint = "__std_exception_destroy", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __std_exception_destroy(Y.Mm* data);

    [DllImport("msvcrt.dll", EntryPoint = "malloc", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* NewArray(uint size);

    [DllImport("msvcrt.dll", EntryPoint = "free", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteArray(void* block);

    /// <summary>
    /// Entry points exported by the core library, bound by their plain names with the Cdecl
    /// convention; the few marked ThisCall take their object pointer first.
    /// </summary>
    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Y.Ml* BuildErrorMessage(Y.E* error, Y.Ml* message, uint code, int kind, uint line);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyErrorMessage(Y.Ml* message);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Y.T* GetErrorMessageBuffer(Y.Ml* message);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Y.YA* AssignState(Y.YA* target, Y.YA* source);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyState(Y.YA* state);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint SetStateFlag(Y.YA* state, byte flag);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe byte GetStateFlag(Y.YA* state);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Y.ai* BufferToString(Y.T* buffer, Y.ai* result);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Y.E* CreateNativeError(Y.k* error, ushort code, Y.ai* message, Y.n kind);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyNativeError(Y.E* error);

    /// <summary>
    /// vcruntime140 hooks that query, filter, register and unregister native C++ exception objects
    /// while they cross managed frames.
    /// </summary>
    [DllImport("vcruntime140.dll", EntryPoint = "__CxxQueryExceptionSize", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();

    [DllImport("vcruntime140.dll", EntryPoint = "__CxxDetectRethrow", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxDetectRethrow(void* exceptionPointers);

    [DllImport("vcruntime140.dll", EntryPoint = "__CxxUnregisterExceptionObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* storage, int rethrow);

    [DllImport("vcruntime140.dll", EntryPoint = "__CxxExceptionFilter", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxExceptionFilter(void* exceptionPointers, void* type, int adjectives, void* buildObject);

    [DllImport("vcruntime140.dll", EntryPoint = "__CxxRegisterExceptionObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* exceptionPointers, void* storage);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void AssignString(Y.ai* target, sbyte* text);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* GetStringText(Y.ai* text);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void SetNativeOption(Y.Y7 option);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ResetNativeOptions();

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Y.YB* LookupNativeEntry(Y.ai* key);

    [DllImport("KERNEL32.dll", EntryPoint = "WideCharToMultiByte", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WideCharToMultiByte(uint codePage, uint flags, char* wideText, int wideLength, sbyte* multiByteText, int multiByteLength, sbyte* defaultChar, int* usedDefaultChar);

    /// <summary>
    /// GetBufferData and GetBufferSize call CheckBuffer before they read fields at offsets 8 and
    /// 12.
    /// </summary>
    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void CheckBuffer(Y.T* buffer);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Y.YT* GetNativeContext();

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Y.E* CreateNativeErrorAt(Y.k* error, ushort code, Y.YZ category, uint detail, uint line, sbyte* file, Y.n kind, Y.Mg* context);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void InitializeNativeServices();

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ShutdownNativeServices();

    [DllImport("KERNEL32.dll", EntryPoint = "GetModuleFileNameA", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetModuleFileNameA(Y.Y6* module, sbyte* fileName, uint size);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetNativeTimestamp();

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ReleaseNativeResources();

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ReserveString(Y.ai* text, uint capacity);

    /// <summary>
    /// The ios_base, basic_ios, basic_ostream and basic_streambuf imports are C++ member functions.
    /// They use ThisCall, so the object pointer is the first argument, and same-named overloads
    /// differ only in their mangled entry points.
    /// </summary>
    [DllImport("msvcp140.dll", EntryPoint = "?good@ios_base@std@@QBE_NXZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool IosGood(Y.ah* _this);

    [DllImport("msvcp140.dll", EntryPoint = "?rdstate@ios_base@std@@QBEHXZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int IosRdstate(Y.ah* _this);

    /// <summary>
    /// IosSetf(object, bits, mask) clears the mask bits and then sets the given bits. Fixed uses it
    /// this way.
    /// </summary>
    [DllImport("msvcp140.dll", EntryPoint = "?setf@ios_base@std@@QAEHHH@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int IosSetf(Y.ah* _this, int _Newstate, int _Newexcept);

    [DllImport("msvcp140.dll", EntryPoint = "?precision@ios_base@std@@QAE_J_J@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long IosPrecision(Y.ah* _this, long _Strbuf);

    [DllImport("msvcp140.dll", EntryPoint = "?width@ios_base@std@@QBE_JXZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long IosWidth(Y.ah* _this);

    [DllImport("msvcp140.dll", EntryPoint = "?width@ios_base@std@@QAE_J_J@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long IosWidth(Y.ah* _this, long _Pos);

    [DllImport("msvcp140.dll", EntryPoint = "??6?$basic_ostream@DU?$char_traits@D@std@@@std@@QAEAAV01@N@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.ak* OstreamWrite(std.ak* _this, double _Val);

    [DllImport("msvcp140.dll", EntryPoint = "??6?$basic_ostream@DU?$char_traits@D@std@@@std@@QAEAAV01@M@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.ak* OstreamWrite(std.ak* _this, float _Val);

    [DllImport("msvcp140.dll", EntryPoint = "??6?$basic_ostream@DU?$char_traits@D@std@@@std@@QAEAAV01@I@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.ak* OstreamWrite(std.ak* _this, uint _Val);

    [DllImport("msvcp140.dll", EntryPoint = "??6?$basic_ostream@DU?$char_traits@D@std@@@std@@QAEAAV01@H@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.ak* OstreamWrite(std.ak* _this, int _Val);

    [DllImport("msvcp140.dll", EntryPoint = "??1?$basic_ostream@DU?$char_traits@D@std@@@std@@UAE@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void OstreamDestroy(std.ak* _this);

    [DllImport("msvcp140.dll", EntryPoint = "??1?$basic_streambuf@DU?$char_traits@D@std@@@std@@UAE@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void StreambufDestroy(std.al* _this);

    [DllImport("msvcp140.dll", EntryPoint = "??1?$basic_ios@DU?$char_traits@D@std@@@std@@UAE@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void IosDestroy(std.am* _this);

    /// <summary>
    /// The constructor entries build the C++ object in storage the caller supplies, and the
    /// destructor entries tear it down in place. The objects live in native memory, not on the
    /// managed heap.
    /// </summary>
    [DllImport("msvcp140.dll", EntryPoint = "??0?$basic_ostream@DU?$char_traits@D@std@@@std@@QAE@PAV?$basic_streambuf@DU?$char_traits@D@std@@@1@_N@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.ak* OstreamConstruct(std.ak* _this, std.al* streamBuffer, [MarshalAs(UnmanagedType.U1)] bool _Isstd, int _Prec);

    /// <summary>
    /// StreambufSetp and StreambufSetg accept null pointers. StringBufTidy passes null for every
    /// pointer to leave the buffer with empty get and put areas.
    /// </summary>
    [DllImport("msvcp140.dll", EntryPoint = "?setp@?$basic_streambuf@DU?$char_traits@D@std@@@std@@IAEXPAD0@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void StreambufSetp(std.al* _this, sbyte* _First, sbyte* _Last);

    [DllImport("msvcp140.dll", EntryPoint = "?epptr@?$basic_streambuf@DU?$char_traits@D@std@@@std@@IBEPADXZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* StreambufEpptr(std.al* _this);

    [DllImport("msvcp140.dll", EntryPoint = "?setg@?$basic_streambuf@DU?$char_traits@D@std@@@std@@IAEXPAD00@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void StreambufSetg(std.al* _this, sbyte* _Newfirst, sbyte* _Newnext, sbyte* _Newend);

    [DllImport("msvcp140.dll", EntryPoint = "?egptr@?$basic_streambuf@DU?$char_traits@D@std@@@std@@IBEPADXZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* StreambufEgptr(std.al* _this);

    [DllImport("msvcp140.dll", EntryPoint = "?pptr@?$basic_streambuf@DU?$char_traits@D@std@@@std@@IBEPADXZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* StreambufPptr(std.al* _this);

    [DllImport("msvcp140.dll", EntryPoint = "?gptr@?$basic_streambuf@DU?$char_traits@D@std@@@std@@IBEPADXZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* StreambufGptr(std.al* _this);

    [DllImport("msvcp140.dll", EntryPoint = "?pbase@?$basic_streambuf@DU?$char_traits@D@std@@@std@@IBEPADXZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* StreambufPbase(std.al* _this);

    [DllImport("msvcp140.dll", EntryPoint = "?eback@?$basic_streambuf@DU?$char_traits@D@std@@@std@@IBEPADXZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* StreambufEback(std.al* _this);

    [DllImport("msvcp140.dll", EntryPoint = "??0?$basic_ios@DU?$char_traits@D@std@@@std@@IAE@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.am* IosConstruct(std.am* _this);

    [DllImport("msvcp140.dll", EntryPoint = "?fill@?$basic_ios@DU?$char_traits@D@std@@@std@@QBEDXZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte IosFill(std.am* _this);

    [DllImport("msvcp140.dll", EntryPoint = "?rdbuf@?$basic_ios@DU?$char_traits@D@std@@@std@@QBEPAV?$basic_streambuf@DU?$char_traits@D@std@@@2@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.al* IosRdbuf(std.am* _this);

    [DllImport("msvcp140.dll", EntryPoint = "?clear@?$basic_ios@DU?$char_traits@D@std@@@std@@QAEXH_N@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void IosClear(std.am* _this, int _Newmode, [MarshalAs(UnmanagedType.U1)] bool _Newisfixed);

    [DllImport("msvcp140.dll", EntryPoint = "?flush@?$basic_ostream@DU?$char_traits@D@std@@@std@@QAEAAV12@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.ak* OstreamFlush(std.ak* _this);

    [DllImport("msvcp140.dll", EntryPoint = "?_Osfx@?$basic_ostream@DU?$char_traits@D@std@@@std@@QAEXXZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void OstreamOsfx(std.ak* _this);

    [DllImport("msvcp140.dll", EntryPoint = "??0?$basic_streambuf@DU?$char_traits@D@std@@@std@@IAE@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.al* StreambufConstruct(std.al* _this);

    [DllImport("msvcp140.dll", EntryPoint = "?tie@?$basic_ios@DU?$char_traits@D@std@@@std@@QBEPAV?$basic_ostream@DU?$char_traits@D@std@@@2@XZ", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.ak* IosTie(std.am* _this);

    [DllImport("msvcp140.dll", EntryPoint = "?sputc@?$basic_streambuf@DU?$char_traits@D@std@@@std@@QAEHD@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int StreambufSputc(std.al* _this, sbyte _Newpos);

    [DllImport("msvcp140.dll", EntryPoint = "?sputn@?$basic_streambuf@DU?$char_traits@D@std@@@std@@QAE_JPBD_J@Z", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long StreambufSputn(std.al* _this, sbyte* _Str, long _Pos);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Y.ai* GetTypeName(Y.MS* type, ushort flags);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void SetTypeName(Y.Md* _this, sbyte* type_name);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe short GetCharTypeCode(Y.Mh* char_type_info_struct);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe short GetTypeCode(Y.MO* type);

    [DllImport("msvcrt.dll", EntryPoint = "strtol", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int strtol(sbyte* _Str, sbyte** _Endptr, int _Radix);

    [DllImport("msvcrt.dll", EntryPoint = "rand", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int Rand();

    /// <summary>
    /// The C runtime clock(); convertConstantToValue turns its reading into the TIME constant.
    /// </summary>
    [DllImport("msvcrt.dll", EntryPoint = "clock", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int clock();

    [DllImport("msvcrt.dll", EntryPoint = "calloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* calloc(uint _Count, uint _Size);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void AssignString(Y.ai* _this, Y.ai* _Str);

    [DllImport("msvcrt.dll", EntryPoint = "malloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* malloc(uint _Size);

    /// <summary>
    /// Certificate store, chain, name and trust-verification entries from crypt32 and wintrust, all
    /// bound with StdCall.
    /// </summary>
    [DllImport("crypt32.dll", EntryPoint = "CertGetNameStringA", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint CertGetNameStringA(Y.tY* certContext, uint type, uint flags, void* typePara, sbyte* name, uint nameSize);

    [DllImport("crypt32.dll", EntryPoint = "CertVerifyCertificateChainPolicy", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CertVerifyCertificateChainPolicy(sbyte* szPolicyOID, Y.tM* pChainContext, Y.tO* pPolicyPara, Y.Yz* pPolicyStatus);

    [DllImport("crypt32.dll", EntryPoint = "CryptHashCertificate", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CryptHashCertificate(uint provider, uint algorithm, uint flags, byte* encoded, uint encodedSize, byte* hash, uint* hashSize);

    [DllImport("msvcrt.dll", EntryPoint = "strcat_s", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int strcat_s(sbyte* _Destination, uint _SizeInBytes, sbyte* _Source);

    [DllImport("msvcrt.dll", EntryPoint = "strstr", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* FindSubstring(sbyte* _String, sbyte* _SubString);

    [DllImport("crypt32.dll", EntryPoint = "CertOpenStore", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* CertOpenStore(sbyte* storeProvider, uint encodingType, uint cryptProvider, uint flags, void* para);

    [DllImport("msvcrt.dll", EntryPoint = "free", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void free(void* _Block);

    [DllImport("KERNEL32.dll", EntryPoint = "LocalFree", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* LocalFree(void* memory);

    [DllImport("vcruntime140.dll", EntryPoint = "_CxxThrowException", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _CxxThrowException(void* _Object, Y.Mo* _ThrowInfo);

    [DllImport("crypt32.dll", EntryPoint = "CertFindCertificateInStore", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Y.tY* CertFindCertificateInStore(void* store, uint encodingType, uint findFlags, uint findType, void* findPara, Y.tY* previous);

    [DllImport("crypt32.dll", EntryPoint = "CertFreeCertificateChain", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void CertFreeCertificateChain(Y.tM* chainContext);

    [DllImport("wintrust.dll", EntryPoint = "WinVerifyTrust", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WinVerifyTrust(Y.Yn* hwnd, Y.Y2* pgActionID, void* pWVTData);

    [DllImport("KERNEL32.dll", EntryPoint = "CloseHandle", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CloseHandle(void* handle);

    [DllImport("crypt32.dll", EntryPoint = "CryptMsgGetParam", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CryptMsgGetParam(void* message, uint paramType, uint index, void* data, uint* dataSize);

    [DllImport("msvcrt.dll", EntryPoint = "strcpy_s", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int strcpy_s(sbyte* _Destination, uint _SizeInBytes, sbyte* _Source);

    [DllImport("crypt32.dll", EntryPoint = "CertCloseStore", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CertCloseStore(void* store, uint flags);

    [DllImport("crypt32.dll", EntryPoint = "CryptQueryObject", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CryptQueryObject(uint objectType, void* queryObject, uint expectedContentTypeFlags, uint expectedFormatTypeFlags, uint flags, uint* encodingType, uint* contentType, uint* formatType, void** certStore, void** message, void** context);

    [DllImport("KERNEL32.dll", EntryPoint = "K32GetModuleFileNameExA", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint K32GetModuleFileNameExA(void* process, Y.Y6* module, sbyte* fileName, uint size);

    [DllImport("crypt32.dll", EntryPoint = "CertEnumCertificatesInStore", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Y.tY* CertEnumCertificatesInStore(void* store, Y.tY* previous);

    [DllImport("KERNEL32.dll", EntryPoint = "MultiByteToWideChar", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MultiByteToWideChar(uint codePage, uint flags, sbyte* multiByteText, int multiByteLength, char* wideText, int wideLength);

    [DllImport("msvcrt.dll", EntryPoint = "_splitpath", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _splitpath(sbyte* _FullPath, sbyte* _Drive, sbyte* _Dir, sbyte* _Filename, sbyte* _Ext);

    [DllImport("KERNEL32.dll", EntryPoint = "K32EnumProcessModulesEx", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int K32EnumProcessModulesEx(void* process, Y.Y6** modules, uint size, uint* needed, uint filter);

    [DllImport("KERNEL32.dll", EntryPoint = "GetCurrentDirectoryA", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetCurrentDirectoryA(uint nBufferLength, sbyte* lpBuffer);

    [DllImport("crypt32.dll", EntryPoint = "CertAddCertificateContextToStore", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CertAddCertificateContextToStore(void* store, Y.tY* certContext, uint addDisposition, Y.tY** storeContext);

    [DllImport("KERNEL32.dll", EntryPoint = "LocalAlloc", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* LocalAlloc(uint flags, uint size);

    [DllImport("crypt32.dll", EntryPoint = "CertVerifyTimeValidity", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CertVerifyTimeValidity(Y.tE* timeToVerify, Y.tn* certInfo);

    [DllImport("crypt32.dll", EntryPoint = "CertFreeCertificateContext", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CertFreeCertificateContext(Y.tY* certContext);

    [DllImport("crypt32.dll", EntryPoint = "CertNameToStrA", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint CertNameToStrA(uint encodingType, Y.tT* name, uint strType, sbyte* text, uint size);

    [DllImport("crypt32.dll", EntryPoint = "CertGetCertificateChain", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CertGetCertificateChain(void* chainEngine, Y.tY* certContext, Y.tE* time, void* additionalStore, Y.tK* chainPara, uint flags, void* reserved, Y.tM** chainContext);

    [DllImport("msvcrt.dll", EntryPoint = "toupper", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int toupper(int character);

    [DllImport("KERNEL32.dll", EntryPoint = "GetCurrentProcess", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* GetCurrentProcess();

    [DllImport("crypt32.dll", EntryPoint = "CryptMsgClose", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CryptMsgClose(void* message);

    [DllImport("KERNEL32.dll", EntryPoint = "FindFirstFileA", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* FindFirstFileA(sbyte* fileName, Y.tQ* findData);

    [DllImport("KERNEL32.dll", EntryPoint = "GetCurrentThreadId", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetCurrentThreadId();

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void BuildFilePath(sbyte* directory, sbyte* buffer, uint bufferSize, sbyte* fileName, uint fileNameSize, Y.tB mode);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool VerifyFile(sbyte* fileName, byte option);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void InitializeVerification();

    [DllImport("msvcrt.dll", EntryPoint = "getenv", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* getenv(sbyte* name);

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _getFiberPtrId();

    /// <summary>
    /// _cexit runs the C runtime exit processing without ending the process.
    /// UninitializeDefaultDomain calls it only when vs is set.
    /// </summary>
    [DllImport("msvcrt.dll", EntryPoint = "_cexit", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    [DllImport("KERNEL32.dll", EntryPoint = "Sleep", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint milliseconds);

    [DllImport("msvcrt.dll", EntryPoint = "abort", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void abort();

    [DllImport("NemesisCore.dll", CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [DllImport("vcruntime140.dll", EntryPoint = "__FrameUnwindFilter", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __FrameUnwindFilter(Y.OK* exceptionPointers);

    [DllImport("ucrtbase.dll", EntryPoint = "terminate", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();

    /// <summary>
    /// Releases a block obtained from Allocate. It must receive the same _Count and _Sz, because
    /// the byte total decides whether the block carries the 35-byte alignment header. Blocks under
    /// 4096 bytes go straight to free. Larger ones are traced back to their original malloc
    /// pointer, which sits just before the aligned pointer, and that pointer is freed instead.
    /// </summary>
    internal static unsafe void Deallocate(void* _Ptr, uint _Count, uint _Sz, uint _Align)
    {
        uint bytes = 0u;
        byte* container = null;
        // The division tests for overflow before the multiply. With _Sz 8, any count above
        // 536870911 fails here and falls through to the invalid-parameter path.
        if (_Count <= uint.MaxValue / _Sz)
        {
            bytes = _Count * _Sz;
            // Allocate returns blocks under 4096 bytes directly from @new, so they have no header
            // and can be freed as they are.
            if (bytes < 4096u)
            {
                delete(_Ptr, bytes);
                return;
            }
            // Large blocks were over-allocated by 35 bytes. A sum that wraps to a value below
            // bytes cannot describe a block Allocate produced, so that case also goes to the
            // invalid-parameter path.
            uint paddedBytes = bytes + 35u;
            if (paddedBytes > bytes)
            {
                bytes = paddedBytes;
                // Allocate hands out large blocks 32-byte aligned, so a pointer with any of its
                // low five bits set did not come from there.
                if (((nint)_Ptr & 31) == 0)
                {
                    // Allocate stored the original malloc pointer in the 4 bytes just before the
                    // aligned pointer.
                    container = *(byte**)((byte*)_Ptr - 4);
                    if (container < (byte*)_Ptr)
                    {
                        uint shift = (uint)((byte*)_Ptr - container);
                        // Alignment moves the pointer forward by between 4 and 35 bytes. A
                        // container at 1000 gives (1035 & ~31) = 1024, a shift of 24, which is
                        // accepted, and the container is then freed with the padded size.
                        if (4u <= shift && shift <= 35u)
                        {
                            delete(container, bytes);
                            return;
                        }
                    }
                }
            }
        }
        // Every failed check ends here, including overflow, wrapped padding, misalignment, a
        // header that is not below the pointer and a shift outside 4..35.
        _invalid_parameter_noinfo_noreturn();
        delete(container, bytes);
    }

    internal static unsafe void DestroyStringValue(std.an* value)
    {
    }

    internal static unsafe void DestroyStringBuffer(std.ao._Bxty* value)
    {
    }

    /// <summary>
    /// Returns a std string to the empty inline state. Capacity at offset 20 and size at offset 16
    /// follow the small-string layout described at StringData. If the text is on the heap, the
    /// block is released with capacity + 1 bytes to cover the terminator. Capacity 31, for example,
    /// frees 32 bytes, which is under 4096, so it goes straight to free. Afterwards the size is 0,
    /// the capacity is 15 and the first inline byte is the terminator.
    /// </summary>
    internal static unsafe void StringTidy(std.ad* text)
    {
        uint capacity = *(uint*)((byte*)text + 20);
        if (capacity >= 16u)
        {
            Deallocate(*(void**)text, capacity + 1u, 1u, 1u);
        }
        *(int*)((byte*)text + 16) = 0;
        *(int*)((byte*)text + 20) = 15;
        *(sbyte*)text = 0;
    }

    /// <summary>
    /// Returns the fixed limit int.MaxValue whatever text holds.
    /// </summary>
    internal static unsafe uint StringMaxSize(std.ad* text)
    {
        return 2147483647u;
    }

    internal static unsafe void* Allocate(uint _Count, uint _Sz, uint _Align)
    {
        if (_Count == 0u)
        {
            return null;
        }
        // Dividing first catches overflow: 536870912 entries of 8 bytes would wrap uint, so that
        // count is rejected before the multiply.
        if (uint.MaxValue / _Sz < _Count)
        {
            ThrowBadArrayNewLength();
        }
        uint bytes = _Count * _Sz;
        // The 4096 threshold must stay the same here and in Deallocate, or Deallocate would look
        // for a header that was never written, or miss one that was.
        if (bytes >= 4096u)
        {
            uint paddedBytes = bytes + 35u;
            // If adding the 35-byte pad wraps past uint.MaxValue, the size is treated as too
            // large, just like an overflowing count.
            if (paddedBytes <= bytes)
            {
                ThrowBadArrayNewLength();
            }
            byte* container = (byte*)@new(paddedBytes);
            if (container == null)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            // Adding 35 and clearing the low five bits gives the first 32-byte boundary at least 4
            // bytes past the container. Container 1000 gives aligned 1024, the header is written
            // at 1020, and aligned + bytes stays inside the padded block because aligned is at
            // most container + 35.
            byte* aligned = (byte*)((nuint)(container + 35) & ~(nuint)31);
            *(byte**)(aligned - 4) = container;
            return aligned;
        }
        // Small blocks have no header, so Deallocate frees them directly by the same size test.
        void* block = @new(bytes);
        if (block == null)
        {
            _invalid_parameter_noinfo_noreturn();
        }
        return block;
    }

    /// <summary>
    /// Used when a byte count cannot be represented; it raises the C++ bad_alloc through
    /// ThrowBadAlloc.
    /// </summary>
    internal static void ThrowBadArrayNewLength()
    {
        ThrowBadAlloc();
    }

    /// <summary>
    /// Forwards to yv and adds nothing of its own.
    /// </summary>
    internal static unsafe void ReleaseNative(Y.X* value)
    {
        yv(value);
    }

    /// <summary>
    /// Every std.ad and Y.ai helper here shares this small-string rule. A capacity at offset 20
    /// below 16 means the characters sit inline in the first 16 bytes. A capacity of 16 or more
    /// means the first field points to a heap block. Capacity 15 therefore reads in place, while
    /// capacity 31 follows the stored pointer.
    /// </summary>
    internal static unsafe sbyte* StringData(std.ad* text)
    {
        sbyte* data = (sbyte*)text;
        if (*(uint*)((byte*)text + 20) >= 16u)
        {
            data = *(sbyte**)text;
        }
        return data;
    }

    /// <summary>
    /// Compares the string's characters with a zero-terminated C string and returns 1 when both end
    /// at the same point with no difference, and 0 otherwise. The stored size at offset 16 is
    /// ignored, so a zero byte inside the string ends the comparison early.
    /// </summary>
    internal static unsafe int StringEqualsCString(Y.ai* text, sbyte* s)
    {
        sbyte* data = (sbyte*)text;
        if (*(uint*)((byte*)text + 20) >= 16u)
        {
            data = *(sbyte**)text;
        }
        int index = 0;
        // The loop stops at the first differing byte. For "ab" against "abc", index 2 compares 0
        // with 'c' and returns 0.
        while (data[index] == s[index])
        {
            // Both bytes are equal here, so a zero means both strings ended together.
            if (data[index] == 0)
            {
                return 1;
            }
            index++;
        }
        return 0;
    }

    /// <summary>
    /// Runs CheckBuffer first, then returns the data pointer stored at offset 8. GetBufferSize
    /// reads the size at offset 12 the same way.
    /// </summary>
    internal static unsafe byte* GetBufferData(Y.i* buffer)
    {
        CheckBuffer((Y.T*)buffer);
        return *(byte**)((byte*)buffer + 8);
    }

    internal static unsafe uint GetBufferSize(Y.i* buffer)
    {
        CheckBuffer((Y.T*)buffer);
        return *(uint*)((byte*)buffer + 12);
    }

    /// <summary>
    /// Returns the IRequestCallback held in the GCHandle slot at root. It gives the same result as
    /// GetRequestCallback.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe NemesisCore.IRequestCallback RequestCallbackTarget(ap* root)
    {
        // The first pointer-sized field of every slot structure holds an IntPtr taken from a
        // GCHandle. FromIntPtr turns it back into the handle, and Target is the managed object. A
        // slot emptied by its Free method holds zero, so it must not be read again.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        return (NemesisCore.IRequestCallback)handle.Target;
    }

    /// <summary>
    /// Sets the size at offset 16 and writes the terminator at that index in whichever buffer is
    /// active, inline or heap. _Newsize must not exceed the capacity, because nothing here checks
    /// it.
    /// </summary>
    internal static unsafe void StringEos(std.ad* text, uint _Newsize)
    {
        *(uint*)((byte*)text + 16) = _Newsize;
        sbyte* data = (sbyte*)text;
        if (*(uint*)((byte*)text + 20) >= 16u)
        {
            data = *(sbyte**)text;
        }
        data[_Newsize] = 0;
    }

    /// <summary>
    /// Answers a read-parameters request from native code. If no response manager exists, or the
    /// response manager takes the request itself, a busy response from aah is returned. Otherwise
    /// each requested id is read through the data manager into 8-byte (id, value) pairs. If every
    /// read succeeds, those pairs become the response with the request's status byte. If any read
    /// fails, only the failed ids are returned with value 0 and an error status. The result is a
    /// Y.y pointer to a malloc block, or null if that allocation failed.
    /// </summary>
    internal static unsafe Y.y* HandleReadParametersRequest(Y.Ya* handler, Y.z* reqData)
    {
        // The int at offset 8 of the handler is the simId that keys every ConnectionManager lookup
        // below.
        int simId = *(int*)((byte*)handler + 8);
        NemesisCore.ResponseManager responseManager = NemesisCore.ConnectionManager.Instance.GetResponseManager(simId);
        // Work is done only when a response manager exists and HandleRequestData returns false. A
        // missing response manager and a handled request both fall through to the busy response at
        // the end.
        if (responseManager != null && !responseManager.HandleRequestData((Y.ae*)reqData))
        {
            NemesisCore.DataManager dataManager = NemesisCore.ConnectionManager.Instance.GetDataManager(simId);
            if (dataManager == null)
            {
                // A missing data manager is a hard error, unlike a missing response manager, which
                // gets a busy reply.
                throw new NemesisCore.NemesisException("Error getting data manager", NemesisCore.NemesisExceptionCode_t.NEMESIS_ERR_GET_DATA_MANAGER_FAIL, NemesisCore.NemesisErrorType_t.NEMESIS_ERR_GENERAL, "ConnRqstHandler.cpp", 407u);
            }
            // Request layout read by offset: the id count at 24, a status byte at 20 and a pointer
            // to the uint id array at 28.
            uint count = *(uint*)((byte*)reqData + 24);
            byte requestStatus = *((byte*)reqData + 20);
            bool failed = false;
            uint failedCount = 0u;
            // Marks which indices failed, so the second pass can rebuild a list of only those ids
            // without calling the data manager again.
            bool[] failedParameters = new bool[count];
            NemesisCore.NemesisExceptionCode_t errorCode = NemesisCore.NemesisExceptionCode_t.NEMESIS_ERR_UNKNOWN;
            // The byte count is count × 8 for an (id, value) pair. Counts above 536870911 would
            // overflow that multiply, so they request uint.MaxValue instead and let malloc fail
            // rather than get a block that is too small.
            Y.G.W* values = (Y.G.W*)NewArray(count <= 536870911u ? count << 3 : uint.MaxValue);
            for (uint index = 0u; index < count; index++)
            {
                uint* parameterIds = *(uint**)((byte*)reqData + 28);
                uint parameterId = parameterIds[index];
                // Each entry holds the id in its first 4 bytes and the read value in the next 4.
                byte* entry = (byte*)values + index * 8u;
                *(uint*)entry = parameterId;
                try
                {
                    *(int*)(entry + 4) = dataManager.GetPCLParameterValue(parameterId);
                }
                catch (NemesisCore.NemesisException ex)
                {
                    // Only the first exception's code is kept, and it alone decides the final
                    // status. Later failures are still counted and zeroed.
                    if (!failed)
                    {
                        errorCode = ex.getExceptionCode();
                    }
                    failed = true;
                    *(int*)(entry + 4) = 0;
                    failedCount++;
                    failedParameters[index] = true;
                }
            }
            // Success path: yg builds the response in a 44-byte block from the full value array
            // and the status byte taken from the request.
            if (!failed)
            {
                Y.G* response = (Y.G*)@new(44u);
                Y.G* result;
                bool constructed = false;
                try
                {
                    // When @new returns null, no construction happens and null is returned.
                    result = response != null ? yg(response, count, values, (Y.aj)requestStatus) : null;
                    constructed = true;
                }
                finally
                {
                    // If yg throws, constructed stays false and the raw block is freed so it is
                    // not leaked. After a normal return the block belongs to the result.
                    if (!constructed)
                    {
                        delete(response, 44u);
                    }
                }
                return (Y.y*)result;
            }
            // The full value array is not used on the failure path, so it is released before the
            // smaller failed-only array is built.
            DeleteArray(values);
            // The same overflow guard as above, now sized by failedCount.
            Y.G.W* failedValues = (Y.G.W*)NewArray(failedCount <= 536870911u ? failedCount << 3 : uint.MaxValue);
            uint failedIndex = 0u;
            for (uint index = 0u; index < count; index++)
            {
                if (failedParameters[index])
                {
                    uint* parameterIds = *(uint**)((byte*)reqData + 28);
                    byte* entry = (byte*)failedValues + failedIndex * 8u;
                    *(uint*)entry = parameterIds[index];
                    *(int*)(entry + 4) = 0;
                    failedIndex++;
                }
            }
            // Only NEMESIS_ERR_INVALID_PARAM as the first failure gives InvalidParameter; any
            // other code gives Error. For ids [10, 11, 12] where only 11 throws invalid-param, the
            // response lists one pair (11, 0) with InvalidParameter.
            Y.aj status = errorCode == NemesisCore.NemesisExceptionCode_t.NEMESIS_ERR_INVALID_PARAM ? Y.aj.InvalidParameter : Y.aj.Error;
            Y.G* failedResponse = (Y.G*)@new(44u);
            Y.G* failedResult;
            bool failedConstructed = false;
            try
            {
                failedResult = failedResponse != null ? yg(failedResponse, failedCount, failedValues, status) : null;
                failedConstructed = true;
            }
            finally
            {
                if (!failedConstructed)
                {
                    delete(failedResponse, 44u);
                }
            }
            return (Y.y*)failedResult;
        }
        // Busy response: aah builds it in a 32-byte block, with the same
        // release-if-construction-throws pattern as above.
        Y.H* busyResponse = (Y.H*)@new(32u);
        Y.H* busyResult;
        bool busyConstructed = false;
        try
        {
            busyResult = busyResponse != null ? aah(busyResponse) : null;
            busyConstructed = true;
        }
        finally
        {
            if (!busyConstructed)
            {
                delete(busyResponse, 32u);
            }
        }
        return (Y.y*)busyResult;
    }

    /// <summary>
    /// Answers a write-parameters request. On the J1939CPP protocol, an unauthorised write is
    /// refused first when command byte 68 is secured, and every id is echoed with AccessDenied.
    /// Otherwise, with a response manager that does not take the request itself, every value is
    /// converted to text. One bad value rejects the whole request with InvalidParameter and lists
    /// the bad ids. Only when all values convert are they stored and pushed into ReadByIdEvent
    /// tasks, and the ids are then returned with Success. A missing response manager, or one that
    /// handles the request, gets the busy response.
    /// </summary>
    internal static unsafe Y.y* HandleWriteParametersRequest(Y.Ya* handler, Y.MM* reqData)
    {
        int simId = *(int*)((byte*)handler + 8);
        NemesisCore.ResponseManager responseManager = NemesisCore.ConnectionManager.Instance.GetResponseManager(simId);
        // The pointer at offset 28 carries the request's security data. A null pointer counts as
        // not authorised without calling abs.
        byte* securityData = *(byte**)((byte*)reqData + 28);
        bool notAuthorized = !(securityData != null && abs(handler, simId, securityData));
        // All three conditions must hold: the J1939CPP protocol, byte 68 secured by
        // IsSecuredCommand, and no authorisation. Other protocols skip this check entirely.
        if (NemesisCore.ConnectionManager.ConnInstructionProtocol.CONN_INST_J1939CPP == NemesisCore.ConnectionManager.Instance.GetDeviceProtocol(simId) && IsSecuredCommand(handler, simId, 68) && notAuthorized)
        {
            // Entries at offset 24 are 8 bytes each, with the id at 0 and the raw value at 4, and
            // the count sits at offset 20. The same layout is read again further down.
            uint deniedCount = *(uint*)((byte*)reqData + 20);
            // Ids are 4 bytes each here. Counts above 1073741823 would overflow count × 4, so they
            // request uint.MaxValue and malloc fails instead.
            uint* deniedIds = (uint*)NewArray(deniedCount <= 1073741823u ? deniedCount << 2 : uint.MaxValue);
            Y.MM.MY* deniedEntries = *(Y.MM.MY**)((byte*)reqData + 24);
            for (uint index = 0u; index < deniedCount; index++)
            {
                deniedIds[index] = *(uint*)((byte*)deniedEntries + index * 8u);
            }
            Y.m* deniedResponse = (Y.m*)@new(44u);
            Y.m* deniedResult;
            bool deniedConstructed = false;
            try
            {
                // The denied response echoes every requested id with AccessDenied, and nothing is
                // written.
                deniedResult = deniedResponse != null ? aaq(deniedResponse, deniedCount, deniedIds, Y.aj.AccessDenied, 0) : null;
                deniedConstructed = true;
            }
            finally
            {
                if (!deniedConstructed)
                {
                    delete(deniedResponse, 44u);
                }
            }
            return (Y.y*)deniedResult;
        }
        // This condition matches the read handler: a missing response manager or a handled request
        // falls through to the busy response at the end.
        if (responseManager != null && !responseManager.HandleRequestData((Y.ae*)reqData))
        {
            NemesisCore.DataManager dataManager = NemesisCore.ConnectionManager.Instance.GetDataManager(simId);
            if (dataManager == null)
            {
                throw new NemesisCore.NemesisException("Error getting data manager", NemesisCore.NemesisExceptionCode_t.NEMESIS_ERR_GET_DATA_MANAGER_FAIL, NemesisCore.NemesisErrorType_t.NEMESIS_ERR_GENERAL, "ConnRqstHandler.cpp", 549u);
            }
            uint count = *(uint*)((byte*)reqData + 20);
            uint invalidCount = 0u;
            Y.MM.MY* entries = *(Y.MM.MY**)((byte*)reqData + 24);
            // Values are converted before anything is written, so a single bad value leaves every
            // parameter unchanged.
            string[] values = new string[(int)count];
            if (count > 0u)
            {
                for (uint index = 0u; index < count; index++)
                {
                    byte* entry = (byte*)entries + index * 8u;
                    values[index] = dataManager.ConvertPCLValueToString(*(uint*)entry, *(int*)(entry + 4));
                    // A null from ConvertPCLValueToString marks a value the data manager would not
                    // accept for that id.
                    if (values[index] == null)
                    {
                        invalidCount++;
                    }
                }
                // When any value is invalid, the response lists only the invalid ids, gathered in
                // request order by a second pass.
                if (invalidCount != 0u)
                {
                    uint* invalidIds = (uint*)NewArray(invalidCount <= 1073741823u ? invalidCount << 2 : uint.MaxValue);
                    uint invalidIndex = 0u;
                    for (uint index = 0u; index < count; index++)
                    {
                        if (values[index] == null)
                        {
                            invalidIds[invalidIndex] = *(uint*)((byte*)entries + index * 8u);
                            invalidIndex++;
                        }
                    }
                    Y.m* invalidResponse = (Y.m*)@new(44u);
                    Y.m* invalidResult;
                    bool invalidConstructed = false;
                    try
                    {
                        // invalidIndex ends equal to invalidCount, because both count the same
                        // null entries.
                        invalidResult = invalidResponse != null ? aaq(invalidResponse, invalidIndex, invalidIds, Y.aj.InvalidParameter, 0) : null;
                        invalidConstructed = true;
                    }
                    finally
                    {
                        if (!invalidConstructed)
                        {
                            delete(invalidResponse, 44u);
                        }
                    }
                    return (Y.y*)invalidResult;
                }
            }
            // With count 0 the validation block is skipped, NewArray asks malloc for 0 bytes, and
            // an empty Success response is returned.
            uint* writtenIds = (uint*)NewArray(count <= 1073741823u ? count << 2 : uint.MaxValue);
            for (uint index = 0u; index < count; index++)
            {
                uint parameterId = *(uint*)((byte*)entries + index * 8u);
                writtenIds[index] = parameterId;
                // On the J1939Public protocol the ids are echoed as Success but no value is stored
                // and no event is updated. The protocol is queried again for each id.
                if (NemesisCore.ConnectionManager.ConnInstructionProtocol.CONN_INST_J1939Public != NemesisCore.ConnectionManager.Instance.GetDeviceProtocol(simId))
                {
                    dataManager.SetParameterValue(parameterId, values[index], "0");
                    // After storing a value, the handler walks every registered event and passes
                    // the new value to the task of each event whose trigger is a ReadByIdEvent.
                    Dictionary<NemesisCore.ResponseManager.EventData, NemesisCore.Task> eventList = responseManager.EventList;
                    foreach (NemesisCore.ResponseManager.EventData eventData in eventList.Keys)
                    {
                        // Types are matched by simple Name only, so a subclass of ReadByIdEvent
                        // does not match, while an unrelated type with the same simple name would.
                        if (eventData.eventTrigger.GetType().Name == typeof(NemesisCore.ReadByIdEvent).Name)
                        {
                            eventList[eventData].UpdateConfiguration(parameterId, values[index]);
                        }
                    }
                }
            }
            Y.m* response = (Y.m*)@new(44u);
            Y.m* result;
            bool constructed = false;
            try
            {
                // The success response lists every written id in request order.
                result = response != null ? aaq(response, count, writtenIds, Y.aj.Success, 0) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    delete(response, 44u);
                }
            }
            return (Y.y*)result;
        }
        // Busy response for a missing response manager or a request the response manager took
        // itself.
        Y.H* busyResponse = (Y.H*)@new(32u);
        Y.H* busyResult;
        bool busyConstructed = false;
        try
        {
            busyResult = busyResponse != null ? aah(busyResponse) : null;
            busyConstructed = true;
        }
        finally
        {
            if (!busyConstructed)
            {
                delete(busyResponse, 32u);
            }
        }
        return (Y.y*)busyResult;
    }

    /// <summary>
    /// Accepts a command request without inspecting it. When a response manager exists and does not
    /// take the request, aak builds a 36-byte response with 0 and Success. Otherwise the busy
    /// response is returned. The handler id at offset 8 selects the response manager, as in the
    /// other handlers.
    /// </summary>
    internal static unsafe Y.y* HandleCommandRequest(Y.Ya* handler, Y.f* reqData)
    {
        NemesisCore.ResponseManager responseManager = NemesisCore.ConnectionManager.Instance.GetResponseManager(*(int*)((byte*)handler + 8));
        if (responseManager != null && !responseManager.HandleRequestData((Y.ae*)reqData))
        {
            Y.g* response = (Y.g*)@new(36u);
            Y.g* result;
            bool constructed = false;
            try
            {
                result = response != null ? aak(response, 0u, Y.aj.Success) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    delete(response, 36u);
                }
            }
            return (Y.y*)result;
        }
        Y.H* busyResponse = (Y.H*)@new(32u);
        Y.H* busyResult;
        bool busyConstructed = false;
        try
        {
            busyResult = busyResponse != null ? aah(busyResponse) : null;
            busyConstructed = true;
        }
        finally
        {
            if (!busyConstructed)
            {
                delete(busyResponse, 32u);
            }
        }
        return (Y.y*)busyResult;
    }

    /// <summary>
    /// Reports whether cmdByte is protected. Only the 17 listed values are checked, and one of them
    /// counts as secured only while the SEC_KEY parameter's text equals "0". Every other byte
    /// returns false without reading any parameter. The write handler asks about byte 68.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSecuredCommand(Y.Ya* handler, int sim_ID, byte cmdByte)
    {
        bool secured = false;
        if (2 == cmdByte || 17 == cmdByte || 19 == cmdByte || 21 == cmdByte || 18 == cmdByte || 20 == cmdByte || 22 == cmdByte || 24 == cmdByte || 16 == cmdByte || 7 == cmdByte || 8 == cmdByte || 9 == cmdByte || 10 == cmdByte || 11 == cmdByte || 6 == cmdByte || 68 == cmdByte || 75 == cmdByte)
        {
            // C# string == compares contents, so this tests the converted text rather than
            // reference identity.
            secured = "0" == GetParameterString(handler, "SEC_KEY", sim_ID);
        }
        return secured;
    }

    /// <summary>
    /// Reads a named parameter as text. The name is resolved to an id, the id's stored value is
    /// read, and the pair is converted back to a string. A data manager must exist for sim_ID,
    /// because its result is used without a null check.
    /// </summary>
    internal static unsafe string GetParameterString(Y.Ya* handler, string myParamName, int sim_ID)
    {
        NemesisCore.DataManager dataManager = NemesisCore.ConnectionManager.Instance.GetDataManager(sim_ID);
        return dataManager.ConvertPCLValueToString(dataManager.GetParameterId(myParamName), dataManager.GetPCLParameterValue(dataManager.GetParameterId(myParamName)));
    }

    /// <summary>
    /// Returns the SupportingInfo kept in the GCHandle slot at root. The slot methods for each type
    /// follow one lifecycle: Alloc creates an empty handle in the slot, Set stores the object, Get
    /// reads it back, and Free releases the handle and zeroes the slot.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe RequestCode.SupportingInfo GetSupportingInfo(aq* root)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        return (RequestCode.SupportingInfo)handle.Target;
    }

    /// <summary>
    /// Replaces the handle's Target in place; the same handle keeps living in the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe aq* SetSupportingInfo(aq* root, RequestCode.SupportingInfo t)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        handle.Target = t;
        return root;
    }

    /// <summary>
    /// Releases the handle and nulls the slot so nothing reuses a freed handle. After this only
    /// Alloc may be used on the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeSupportingInfo(aq* root)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        handle.Free();
        *(void**)root = null;
    }

    /// <summary>
    /// GCHandle.Alloc(null) makes a normal handle with no target yet, and its IntPtr goes into the
    /// slot's first field. It must run before any Set or Get on the slot.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe aq* AllocSupportingInfo(aq* root)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(void**)root = handle.ToPointer();
        return root;
    }

    /// <summary>
    /// IRequestCallback slot read; it follows the lifecycle described at GetSupportingInfo.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe NemesisCore.IRequestCallback GetRequestCallback(ap* root)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        return (NemesisCore.IRequestCallback)handle.Target;
    }

    /// <summary>
    /// Stores the callback in the existing handle; the slot must already hold a live handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe ap* SetRequestCallback(ap* root, NemesisCore.IRequestCallback t)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        handle.Target = t;
        return root;
    }

    /// <summary>
    /// Frees the callback handle and zeroes the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeRequestCallback(ap* root)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        handle.Free();
        *(void**)root = null;
    }

    /// <summary>
    /// Mutex slot read; this set has no Alloc or Set, so the handle must be placed in the slot
    /// elsewhere before this is called.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Mutex GetMutex(ar* root)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        return (Mutex)handle.Target;
    }

    /// <summary>
    /// Frees the Mutex handle and zeroes the slot.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeMutex(ar* root)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        handle.Free();
        *(void**)root = null;
    }

    /// <summary>
    /// AutoResetEvent slot read, set and free, following the same lifecycle.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe AutoResetEvent GetResetEvent(at* root)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        return (AutoResetEvent)handle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe at* SetResetEvent(at* root, AutoResetEvent t)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        handle.Target = t;
        return root;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeResetEvent(at* root)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        handle.Free();
        *(void**)root = null;
    }

    /// <summary>
    /// Returns the request queue in the au slot. RequestQueueTarget below does exactly the same.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Queue<Y.Ya.YJ> GetRequestQueue(au* root)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        return (Queue<Y.Ya.YJ>)handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe Queue<Y.Ya.YJ> RequestQueueTarget(au* root)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        return (Queue<Y.Ya.YJ>)handle.Target;
    }

    /// <summary>
    /// Stores the request queue object in the slot's existing handle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe au* SetRequestQueue(au* root, Queue<Y.Ya.YJ> t)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        handle.Target = t;
        return root;
    }

    /// <summary>
    /// Frees the queue handle and zeroes the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeRequestQueue(au* root)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        handle.Free();
        *(void**)root = null;
    }

    /// <summary>
    /// Thread slot read, set and free, following the same lifecycle.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Thread GetThread(av* root)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        return (Thread)handle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe av* SetThread(av* root, Thread t)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        handle.Target = t;
        return root;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeThread(av* root)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        handle.Free();
        *(void**)root = null;
    }

    /// <summary>
    /// Stream manipulator: within mask 12288 it sets bit 8192 and clears the other mask bit, 4096.
    /// It returns the same stream so calls can be chained.
    /// </summary>
    internal static unsafe Y.ah* Fixed(Y.ah* _Iosbase)
    {
        IosSetf(_Iosbase, 8192, 12288);
        return _Iosbase;
    }

    /// <summary>
    /// NCalc parameter handler that supplies two named constants, matched without regard to case
    /// through ToUpper. PI gives 3.14159. TIME gives the clock() reading divided by 1000, and the
    /// integer division truncates before the float cast, so 2500 gives 2.0. Any other name leaves
    /// the result untouched.
    /// </summary>
    internal static void convertConstantToValue(string paramName, NCalc.ParameterArgs paramValue)
    {
        if ("PI" == paramName.ToUpper())
        {
            paramValue.Result = 3.14159;
        }
        else if ("TIME" == paramName.ToUpper())
        {
            int elapsed = clock();
            paramValue.Result = (float)(elapsed / 1000);
        }
    }

    /// <summary>
    /// The ios part of the stream lives 80 bytes into the object. aen runs on that part first, and
    /// then the basic_ios destructor is called on the same address.
    /// </summary>
    internal static unsafe void DestroyStringStream(std.aw* stream)
    {
        std.aw* ios = (std.aw*)((byte*)stream + 80);
        aen(ios);
        IosDestroy((std.am*)ios);
    }

    /// <summary>
    /// Copies _Right's characters into text through xk, using the active buffer per the
    /// small-string rule and the size at offset 16. Assigning a string to itself is skipped so xk
    /// never reads from the buffer it writes.
    /// </summary>
    internal static unsafe std.ad* StringAssign(std.ad* text, std.ad* _Right)
    {
        if (text != _Right)
        {
            sbyte* data = (sbyte*)_Right;
            if (*(uint*)((byte*)_Right + 20) >= 16u)
            {
                data = *(sbyte**)_Right;
            }
            xk(text, data, *(uint*)((byte*)_Right + 16));
        }
        return text;
    }

    /// <summary>
    /// Releases a string buffer's storage and empties it. Bit 0 of the flags at offset 60 means the
    /// buffer owns its block. The owned length runs from eback to epptr when a put area exists, or
    /// to egptr when it does not, and that many bytes go to Deallocate. Afterwards both areas are
    /// null, the int at offset 56 is 0, and the &amp;= -2 clears only bit 0, so flags 5 become 4.
    /// </summary>
    internal static unsafe void StringBufTidy(std.ax* buffer)
    {
        std.al* streamBuffer = (std.al*)buffer;
        if ((*(int*)((byte*)buffer + 60) & 1) != 0)
        {
            sbyte* end;
            if (StreambufPptr(streamBuffer) != null)
            {
                end = StreambufEpptr(streamBuffer);
            }
            else
            {
                end = StreambufEgptr(streamBuffer);
            }
            sbyte* begin = StreambufEback(streamBuffer);
            uint size = (uint)(end - StreambufEback(streamBuffer));
            Deallocate(begin, size, 1u, 1u);
        }
        StreambufSetg(streamBuffer, null, null, null);
        StreambufSetp(streamBuffer, null, null);
        *(int*)((byte*)buffer + 56) = 0;
        *(int*)((byte*)buffer + 60) &= -2;
    }

    /// <summary>
    /// Converts mode bits into buffer state bits. Without mode bit 1 the state starts at 4, and
    /// without mode bit 2 it gains 2. Mode bits 8 and 4 add 8 and 16. Mode 1 gives 2, mode 2 gives
    /// 4, mode 3 gives 0, and mode 8 gives 14.
    /// </summary>
    internal static unsafe int GetStringBufState(std.ax* buffer, int _Mode)
    {
        int state = (_Mode & 1) != 0 ? 0 : 4;
        if ((_Mode & 2) == 0)
        {
            state |= 2;
        }
        if ((_Mode & 8) != 0)
        {
            state |= 8;
        }
        if ((_Mode & 4) != 0)
        {
            state |= 16;
        }
        return state;
    }

    /// <summary>
    /// Thin wrapper over the CRT strstr, which is bound as FindSubstring.
    /// </summary>
    internal static unsafe sbyte* strstr(sbyte* _String, sbyte* _SubString)
    {
        return FindSubstring(_String, _SubString);
    }

    /// <summary>
    /// Forwards to GetCurrentDirectoryA and returns its result unchanged.
    /// </summary>
    internal static unsafe uint GetCurrentDirectory(uint nBufferLength, sbyte* lpBuffer)
    {
        return GetCurrentDirectoryA(nBufferLength, lpBuffer);
    }

    /// <summary>
    /// Equality by size and bytes. Unlike StringEqualsCString, it compares the stored lengths
    /// first, so embedded zero bytes take part and strings of different lengths fail without any
    /// byte compare.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringsEqual(std.ad* text, std.ad* _Right)
    {
        byte* right = (byte*)_Right;
        if (*(uint*)((byte*)_Right + 20) >= 16u)
        {
            right = *(byte**)_Right;
        }
        byte* left = (byte*)text;
        if (*(uint*)((byte*)text + 20) >= 16u)
        {
            left = *(byte**)text;
        }
        uint size = *(uint*)((byte*)text + 16);
        if (size != *(uint*)((byte*)_Right + 16))
        {
            return false;
        }
        for (uint index = 0u; index < size; index++)
        {
            if (left[index] != right[index])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Raised when cleanup fails after an earlier load failure. It carries both the first exception
    /// and the later one; nestedException is null when a non-Exception object was thrown.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
    {
        throw new Y.to("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    /// <summary>
    /// Raises the load failure as Y.ts with the given message; Initialize passes the text stored in
    /// its exception record.
    /// </summary>
    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new Y.ts(errorMessage);
    }

    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
    {
        throw new Y.ts(errorMessage, innerException);
    }

    /// <summary>
    /// Hands the handler to Y.t4.asy.Y. RegisterUnloadEvents uses this to connect DomainUnload.
    /// </summary>
    internal static void RegisterModuleUninitializer(EventHandler handler)
    {
        Y.t4.asy.Y(handler);
    }

    /// <summary>
    /// Builds a Guid from the native 16-byte layout: a 4-byte field, two 2-byte fields and eight
    /// single bytes, read in the machine's byte order.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Guid ToGuid(Y.Y2* guid)
    {
        byte* bytes = (byte*)guid;
        Guid result = new Guid(*(uint*)bytes, *(ushort*)(bytes + 4), *(ushort*)(bytes + 6), bytes[8], bytes[9], bytes[10], bytes[11], bytes[12], bytes[13], bytes[14], bytes[15]);
        return result;
    }

    /// <summary>
    /// Returns true only when the stored reason value is above 1, so values 0 and 1 give false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        return __scrt_native_dllmain_reason > 1u;
    }

    /// <summary>
    /// Returns 0 and ignores the cookie. GC.KeepAlive on a constant has no effect on any object.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe int DoNothing(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// Evaluated as (anp() &amp;&amp; !vo) || (anq() &amp;&amp; !vv &amp;&amp; native startup still
    /// uninitialized), because &amp;&amp; binds tighter than ||.
    /// </summary>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsInitialization()
    {
        return anp() && !vo || anq() && !vv && __scrt_current_native_startup_state == Y.tk.uninitialized;
    }

    /// <summary>
    /// Returns the vm flag as it stands.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsUninitialization()
    {
        return vm;
    }

    /// <summary>
    /// The Reset methods below each put one state field back to its starting value of 0, false or
    /// Y.tG.NotStarted. They have no side effects beyond that field.
    /// </summary>
    internal static void ResetInitialized()
    {
        initialized = 0;
    }

    internal static void ResetUninitialized()
    {
        uninitialized = 0;
    }

    internal static void ResetIsDefaultDomain()
    {
        isDefaultDomain = false;
    }

    internal static void ResetVtablesState()
    {
        vtablesState = Y.tG.NotStarted;
    }

    internal static void ResetNativeState()
    {
        nativeState = Y.tG.NotStarted;
    }

    internal static void ResetPerProcessState()
    {
        perProcessState = Y.tG.NotStarted;
    }

    internal static void ResetPerAppDomainState()
    {
        perAppDomainState = Y.tG.NotStarted;
    }

    /// <summary>
    /// Stores the failure text in the exception record before calling ant. If an exception then
    /// escapes to Initialize, this text is what ThrowModuleLoadException reports.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe void InitializeDefaultAppDomain(Y.tg* exceptionRecord)
    {
        SetErrorMessage((ay*)exceptionRecord, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        ant();
    }

    /// <summary>
    /// Sets the record's failure text and then registers DomainUnload for unload. A failure during
    /// registration is reported with this text.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void RegisterUnloadEvents(Y.tg* exceptionRecord)
    {
        SetErrorMessage((ay*)exceptionRecord, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new EventHandler(DomainUnload));
    }

    /// <summary>
    /// Runs the app-domain exit callbacks through _app_exit_callback.
    /// </summary>
    [SecurityCritical]
    internal static void UninitializeAppDomain()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs the exit callbacks and clears vo. Only when vs is set does it run _cexit, mark native
    /// startup uninitialized and clear vs, so that sequence happens at most once until vs is set
    /// again. vv is cleared and 0 returned.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int UninitializeDefaultDomain(void* cookie)
    {
        _exit_callback();
        vo = false;
        if (vs)
        {
            _cexit();
            __scrt_current_native_startup_state = Y.tk.uninitialized;
            vs = false;
        }
        vv = false;
        return 0;
    }

    /// <summary>
    /// Unload handler. It acts only when initialized is nonzero, and the exchange on uninitialized
    /// lets only the first call through. It decrements the domain count vp; app-domain exit
    /// callbacks always run, and aok runs only when this was the last domain.
    /// </summary>
    [PrePrepareMethod]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void DomainUnload(object sender, EventArgs e)
    {
        if (initialized != 0 && Interlocked.Exchange(ref uninitialized, 1) == 0)
        {
            bool lastDomain = Interlocked.Decrement(ref vp) == 0;
            UninitializeAppDomain();
            if (lastDomain)
            {
                aok();
            }
        }
    }

    /// <summary>
    /// The same countdown as DomainUnload, used on the failure path of Initialize. Any exception
    /// from the cleanup is wrapped together with the original one by
    /// ThrowNestedModuleLoadException, so neither exception is lost.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void Cleanup(Y.tg* exceptionRecord, Exception innerException)
    {
        try
        {
            bool lastDomain = Interlocked.Decrement(ref vp) == 0;
            UninitializeAppDomain();
            if (lastDomain)
            {
                aok();
            }
        }
        catch (Exception nestedException)
        {
            ThrowNestedModuleLoadException(innerException, nestedException);
        }
        catch
        {
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// Allocates the record's message slot with an empty GCHandle. Initialize and the helpers that
    /// call SetErrorMessage need it to exist first.
    /// </summary>
    [SecurityCritical]
    internal static unsafe Y.tg* ConstructExceptionRecord(Y.tg* exceptionRecord)
    {
        AllocErrorMessage((ay*)exceptionRecord);
        return exceptionRecord;
    }

    /// <summary>
    /// Frees the record's message handle; the record must not be used for messages afterwards.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void DestroyExceptionRecord(Y.tg* exceptionRecord)
    {
        FreeErrorMessage((ay*)exceptionRecord);
    }

    /// <summary>
    /// Module load entry point. It sets a default failure message, counts this domain in vp, then
    /// runs aoh. If anything throws, the count is undone through Cleanup, but only if it was taken,
    /// and the failure is rethrown as a load exception carrying the last message set in the record.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void Initialize(Y.tg* exceptionRecord)
    {
        bool counted = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetErrorMessage((ay*)exceptionRecord, "The C++ module failed to load.\n");
            // Putting the increment in the finally of an empty try inside a constrained region
            // means it cannot be cut off between the increment and setting counted. That keeps
            // counted in step with vp.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref vp);
                counted = true;
            }
            aoh(exceptionRecord);
        }
        catch (Exception innerException)
        {
            // Cleanup runs only if vp was incremented, so a failure before the increment does not
            // decrement it.
            if (counted)
            {
                Cleanup(exceptionRecord, innerException);
            }
            ThrowModuleLoadException(GetErrorMessage((ay*)exceptionRecord), innerException);
        }
        catch
        {
            if (counted)
            {
                Cleanup(exceptionRecord, null);
            }
            ThrowModuleLoadException(GetErrorMessage((ay*)exceptionRecord), null);
        }
    }

    /// <summary>
    /// Reads the message string from the record's GCHandle slot, using the same slot scheme as the
    /// other slot types.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe string GetErrorMessage(ay* root)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        return (string)handle.Target;
    }

    /// <summary>
    /// Replaces the current message. Later calls overwrite earlier ones, so the last text set
    /// before a failure is what gets reported.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe ay* SetErrorMessage(ay* root, string t)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        handle.Target = t;
        return root;
    }

    /// <summary>
    /// Frees the message handle and zeroes the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeErrorMessage(ay* root)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        handle.Free();
        *(void**)root = null;
    }

    /// <summary>
    /// Creates the empty message handle and stores it in the slot's first field.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe ay* AllocErrorMessage(ay* root)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(void**)root = handle.ToPointer();
        return root;
    }

    /// <summary>
    /// Returns the lock's GCHandle boxed as a ValueType, or null when lockHandle is null. The boxed
    /// return type is what allows the null case.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe ValueType GetLock()
    {
        if (lockHandle != null)
        {
            IntPtr handle = new IntPtr(lockHandle);
            return GCHandle.FromIntPtr(handle);
        }
        return null;
    }

    /// <summary>
    /// Clears lockHandle and then hands the new lock object to aox.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void SetLock(object value)
    {
        lockHandle = null;
        aox(value);
    }

    /// <summary>
    /// The lock counts as initialized when aoy returns an object.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLockInitialized()
    {
        return aoy() != null;
    }

    /// <summary>
    /// The first reference creates a fresh lock object and restarts the count, so the first call
    /// leaves lockRefCount at 1 and each later call adds 1.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void AddLockReference()
    {
        if (!IsLockInitialized())
        {
            SetLock(new object());
            lockRefCount = 0;
        }
        lockRefCount = lockRefCount + 1;
    }

    /// <summary>
    /// When the last reference is removed, aoz runs. Calls must be balanced with AddLockReference
    /// for the count to reach 0 at the right time.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void RemoveLockReference()
    {
        lockRefCount = lockRefCount - 1;
        if (lockRefCount == 0)
        {
            aoz();
        }
    }

    /// <summary>
    /// Monitor.Enter on the object from aoy; the lock must already exist, as TryEnterLock checks.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void EnterLock()
    {
        Monitor.Enter(aoy());
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ExitLock()
    {
        Monitor.Exit(aoy());
    }

    /// <summary>
    /// Enters the monitor only when the lock exists and reports whether it did. _atexit_helper adds
    /// nothing when this returns false.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        bool result = false;
        if (IsLockInitialized())
        {
            EnterLock();
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Leaves the monitor only when the lock exists. It is the matching call for TryEnterLock.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        bool result = false;
        if (IsLockInitialized())
        {
            ExitLock();
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Takes a lock reference, creating the lock on first use, and reports whether the lock now
    /// exists. The exit-list init methods call it before they allocate their lists.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InitializeLock()
    {
        AddLockReference();
        return IsLockInitialized();
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ReleaseLock()
    {
        RemoveLockReference();
    }

    /// <summary>
    /// Appends func to an encoded exit list under the module lock and returns 0 on success or -1 on
    /// failure. A null func, a missing lock and an out-of-memory failure all give -1. Each entry is
    /// 4 bytes in this arithmetic, which matches a process with 4-byte pointers. The list is
    /// decoded, grown when full, written and re-encoded before the lock is released.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
    {
        delegate*<void> added = null;
        if (func == null)
        {
            return -1;
        }
        if (TryEnterLock())
        {
            try
            {
                try
                {
                    delegate*<void>* begin = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
                    delegate*<void>* end = (delegate*<void>*)DecodePointer(*__ponexitend_e);
                    int usedBytes = (int)((byte*)end - (byte*)begin);
                    // Grows only when full. With capacity 32, used entries are usedBytes / 4, and
                    // the test 31 < used first passes when all 32 slots are taken.
                    if (*__pexit_list_size - 1u < (uint)usedBytes >> 2)
                    {
                        try
                        {
                            uint currentBytes = *__pexit_list_size * 4u;
                            // Growth adds min(current, 512) entries, so 32 entries become 64, and
                            // at 2048 bytes or more the list grows by 512 entries (2048 bytes) at
                            // a time. The end pointer is rebuilt from the used byte count because
                            // the block may move.
                            uint growBytes = currentBytes < 2048u ? currentBytes : 2048u;
                            IntPtr resized = Marshal.ReAllocHGlobal(new IntPtr((void*)begin), new IntPtr((int)(currentBytes + growBytes)));
                            end = (delegate*<void>*)((byte*)resized.ToPointer() + usedBytes);
                            begin = (delegate*<void>*)resized.ToPointer();
                            uint currentSize = *__pexit_list_size;
                            uint growSize = 512u < currentSize ? 512u : currentSize;
                            *__pexit_list_size = currentSize + growSize;
                        }
                        catch (OutOfMemoryException)
                        {
                            IntPtr resized = Marshal.ReAllocHGlobal(new IntPtr((void*)begin), new IntPtr((int)(*__pexit_list_size * 4u + 8u)));
                            end = (delegate*<void>*)((byte*)resized.ToPointer() + ((byte*)end - (byte*)begin));
                            begin = (delegate*<void>*)resized.ToPointer();
                            *__pexit_list_size = *__pexit_list_size + 2u;
                        }
                    }
                    *end = func;
                    end++;
                    added = func;
                    *__ponexitbegin_e = (delegate*<void>*)EncodePointer(begin);
                    *__ponexitend_e = (delegate*<void>*)EncodePointer(end);
                }
                catch (OutOfMemoryException)
                {
                }
            }
            finally
            {
                TryExitLock();
            }
            if (added != null)
            {
                return 0;
            }
        }
        return -1;
    }

    /// <summary>
    /// Starts the process-wide exit list: 128 bytes hold 32 four-byte entries, the encoded start
    /// goes into both wf and wj to mark an empty list, and wg records 32. It returns 1 only when
    /// the lock exists and 0 otherwise, in which case nothing is allocated.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_m()
    {
        int result = 0;
        if (InitializeLock())
        {
            IntPtr block = Marshal.AllocHGlobal(128);
            wf = (delegate*<void>*)EncodePointer(block.ToPointer());
            wj = wf;
            wg = 32u;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// The app-domain version of _initatexit_m. It fills the three __*_app_domain fields in the
    /// same way but returns 1 even when the lock is missing and nothing was allocated.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        if (InitializeLock())
        {
            IntPtr block = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(block.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    /// <summary>
    /// Returns the handle of the module that defines Y.OM; ResolveFunctionPointer resolves method
    /// tokens against it.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetCurrentModuleHandle()
    {
        return typeof(Y.OM).Module.ModuleHandle;
    }

    /// <summary>
    /// The incoming value is a metadata method token, not an address. It is resolved in this
    /// module's metadata to a method handle, and GetFunctionPointer returns the native-callable
    /// entry for that method.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
    {
        ModuleHandle module = GetCurrentModuleHandle();
        RuntimeMethodHandle method = module.ResolveMethodHandle((int)(void*)methodToken);
        IntPtr pointer = method.GetFunctionPointer();
        return (delegate*<void*>)pointer.ToPointer();
    }
}
