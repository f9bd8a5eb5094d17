using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Bits10_0
{
	[TypeIdentifier]
	[Guid("54B50739-686F-45EB-9DFF-D6A9A0FAA9AF")]
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IBackgroundCopyJob2 : IBackgroundCopyJob
	{
		// The 32 IBackgroundCopyJob methods and the 6 before SetCredentials, so that it is called in its own slot.
		void _VtblGap1_38();

		/// <summary>
		/// Credentials are passed by reference so the native side reads the struct in place.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetCredentials(ref BG_AUTH_CREDENTIALS Credentials);
	}
}
