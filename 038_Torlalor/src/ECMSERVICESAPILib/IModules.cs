/*
 * COM interface exposing only a module count, reached through ISystemOld.Modules.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ECMSERVICESAPILib;

[ComImport]
[TypeIdentifier]
[Guid("E9AE2B93-26A5-4E5F-B885-0DFD874A2A40")]
public interface IModules
{
	[DispId(2)]
	int Count
	{
		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;
	}
}
