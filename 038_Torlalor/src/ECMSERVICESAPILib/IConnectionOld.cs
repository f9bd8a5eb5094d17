/*
 * Embedded COM interface giving a connection's type and its system object as read-only properties
 * dispatched by DispId 4 and 5.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ECMSERVICESAPILib;

[ComImport]
[TypeIdentifier]
[Guid("82791E31-98E0-427A-B69F-A71B5F9DC70C")]
public interface IConnectionOld
{
	[DispId(4)]
	ConnectionTypesEnum type
	{
		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;
	}

	[DispId(5)]
	ISystemOld System
	{
		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		get;
	}
}
