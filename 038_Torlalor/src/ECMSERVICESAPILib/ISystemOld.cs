/*
 * COM interface whose only member yields IModules, so a module count is read as
 * Connection.System.Modules.Count.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ECMSERVICESAPILib;

[ComImport]
[TypeIdentifier]
[Guid("93C06C03-D142-4DD5-8E5B-B822AFF1F024")]
public interface ISystemOld
{
	[DispId(3)]
	IModules Modules
	{
		[DispId(3)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		get;
	}
}
