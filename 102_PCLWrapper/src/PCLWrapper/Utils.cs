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
			int length = *(int*)((byte*)str + 16);
			// Below capacity 16 the characters sit in the record itself, else it points to them.
			IntPtr chars = 16U > *(uint*)((byte*)str + 20) ? (IntPtr)str : *(IntPtr*)str;
			return Marshal.PtrToStringAnsi(chars, length);
		}
	}
}
