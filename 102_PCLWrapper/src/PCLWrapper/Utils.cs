using System;
using System.Runtime.InteropServices;
using Disposal;

namespace PCLWrapper
{
	internal static class Utils
	{
		/// <summary>
		/// Copies a native string into a managed one.
		/// </summary>
		internal static unsafe string ConvertString(NativeStringBuffer* str)
		{
			// The record is a native std::string (length at byte 16); Module1.StringData finds its characters.
			int length = *(int*)((byte*)str + 16);
			return Marshal.PtrToStringAnsi((IntPtr)Module1.StringData((std.ad*)str), length);
		}
	}
}
