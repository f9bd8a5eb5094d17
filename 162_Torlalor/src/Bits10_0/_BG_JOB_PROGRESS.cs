/*
 * Mirrors the native BITS job-progress struct in sequential layout, so the byte and file counts
 * marshal field by field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Bits10_0
{
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	[TypeIdentifier("9FD340E7-BB7E-46E6-B912-C6D0894F9AC9", "Bits10_0._BG_JOB_PROGRESS")]
	public struct _BG_JOB_PROGRESS
	{
		public ulong BytesTotal;
		public ulong BytesTransferred;
		public uint FilesTotal;
		public uint FilesTransferred;
	}
}
