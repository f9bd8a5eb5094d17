using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Bits10_0
{
	[TypeIdentifier]
	[Guid("E847030C-BBBA-4657-AF6D-484AA42BF1FE")]
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IBackgroundCopyJob5 : IBackgroundCopyJob4
	{
		// The 32 + 8 + 4 + 6 methods of IBackgroundCopyJob to IBackgroundCopyJob4, so that SetProperty is called in its own slot.
		void _VtblGap1_50();

		/// <summary>
		/// Declared on the derived interface, so the job object must support this interface before
		/// the call.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SetProperty([In] BITS_JOB_PROPERTY_ID PropertyId, [In] BITS_JOB_PROPERTY_VALUE PropertyValue);
	}
}
