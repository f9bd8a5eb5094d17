/*
 * Embedded COM view of one data service, with its ID returned as a BSTR and a Connection interface
 * through which type and system are read.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ECMSERVICESAPILib;

[ComImport]
[TypeIdentifier]
[Guid("39EAF40D-D4E2-4B3A-9956-37D7DDB216D3")]
public interface IDataServiceOld
{
	[DispId(1)]
	string ID
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get;
	}

	[DispId(3)]
	IConnectionOld Connection
	{
		[DispId(3)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;
	}
}
