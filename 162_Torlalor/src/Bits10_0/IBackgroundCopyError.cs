/*
 * Declares the COM view of a BITS transfer error: callers get the error context and HRESULT,
 * localized texts for a language ID, and the protocol, each through its native vtable slot.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Bits10_0
{
	[TypeIdentifier]
	[Guid("19C613A0-FCB8-4F28-81AE-897C3D078F81")]
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IBackgroundCopyError
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetError(out BG_ERROR_CONTEXT pContext, [MarshalAs(UnmanagedType.Error)] out int pCode);

		/// <summary>
		/// Takes up one vtable slot so the methods below keep their native positions.
		/// </summary>
		void _VtblGap1_1();

		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetErrorDescription([In] uint LanguageId, [MarshalAs(UnmanagedType.LPWStr)] out string pErrorDescription);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetErrorContextDescription([In] uint LanguageId, [MarshalAs(UnmanagedType.LPWStr)] out string pContextDescription);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetProtocol([MarshalAs(UnmanagedType.LPWStr)] out string pProtocol);
	}
}
