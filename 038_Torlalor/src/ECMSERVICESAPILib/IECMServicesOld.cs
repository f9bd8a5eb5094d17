/*
 * Entry COM interface for these embedded types, giving the active connection ID, a string of the
 * kind DataServices.Add takes, and the data services collection.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ECMSERVICESAPILib;

[ComImport]
[TypeIdentifier]
[Guid("A89682BE-DAFF-4564-9C23-7BE0489B3B06")]
public interface IECMServicesOld
{
	[DispId(1)]
	string ActiveConnectionID
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		get;
	}

	[DispId(3)]
	IDataServicesOld DataServices
	{
		[DispId(3)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;
	}
}
