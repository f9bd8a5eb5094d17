/*
 * Collection-like COM interface: Add takes a connection ID and returns the resulting data service,
 * while Remove takes a data service ID, not a connection ID.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ECMSERVICESAPILib;

[ComImport]
[TypeIdentifier]
[Guid("7C306502-9BC7-4625-8FBF-2CFE1A751B65")]
public interface IDataServicesOld
{
	[DispId(3)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.Interface)]
	IDataServiceOld Add([In] [MarshalAs(UnmanagedType.BStr)] string connectionID);

	[DispId(4)]
	[MethodImpl(MethodImplOptions.InternalCall)]
	void Remove([In] [MarshalAs(UnmanagedType.BStr)] string dataServiceID);
}
