/*
 * Reads lists from the native module definitions behind handle: usages, tokens, arrays, and the
 * tokens of one usage or one array. Each read asks the native side for a count, then fetches the
 * entries by index and widens each to int.
 */
using System;
using System.Collections.Generic;

namespace EcuModuleAccess
{
    internal partial class NativeTokenReader
	{
        private unsafe NativeModuleHandle* handle;

		public unsafe IList<int> ReadUsages(int definitionId)
		{
			// Ids are narrowed to ushort, so 65536 becomes 0 and 70000 becomes 4464 before
			// reaching native code.
			ushort id = (ushort)definitionId;
			int count = NativeMethods.GetUsageCount(handle, id);
			// The count sizes the list up front; a count of 0 gives an empty list.
			List<int> usages = new List<int>(count);
			for (int index = 0; index < count; index++)
			{
				usages.Add((int)NativeMethods.GetUsageAt(handle, id, (ushort)index));
			}
			GC.KeepAlive(this);
			return usages;
		}

		public unsafe IList<int> ReadTokens(int definitionId)
		{
			ushort id = (ushort)definitionId;
			// The last argument is 0 here, where ReadTokensForArray passes the array id;
			// GetTokenAt takes the index before that argument.
			int count = NativeMethods.GetTokenCount(handle, id, 0);
			List<int> tokens = new List<int>(count);
			for (int index = 0; index < count; index++)
			{
				tokens.Add((int)NativeMethods.GetTokenAt(handle, id, (ushort)index, 0));
			}
			GC.KeepAlive(this);
			return tokens;
		}

		public unsafe IList<int> ReadArrays(int definitionId)
		{
			ushort id = (ushort)definitionId;
			int count = NativeMethods.GetArrayCount(handle, id);
			List<int> arrays = new List<int>(count);
			for (int index = 0; index < count; index++)
			{
				arrays.Add((int)NativeMethods.GetArrayAt(handle, id, (ushort)index));
			}
			GC.KeepAlive(this);
			return arrays;
		}

		public unsafe IList<int> ReadTokensForUsage(int usageId, int definitionId)
		{
			ushort usage = (ushort)usageId;
			ushort id = (ushort)definitionId;
			int count = NativeMethods.GetUsageTokenCount(handle, id, usage);
			List<int> tokens = new List<int>(count);
			for (int index = 0; index < count; index++)
			{
				tokens.Add((int)NativeMethods.GetUsageTokenAt(handle, id, usage, (ushort)index));
			}
			GC.KeepAlive(this);
			return tokens;
		}

		public unsafe IList<int> ReadTokensForArray(int arrayId, int definitionId)
		{
			ushort array = (ushort)arrayId;
			ushort id = (ushort)definitionId;
			int count = NativeMethods.GetTokenCount(handle, id, array);
			List<int> tokens = new List<int>(count);
			for (int index = 0; index < count; index++)
			{
				tokens.Add((int)NativeMethods.GetTokenAt(handle, id, (ushort)index, array));
			}
			GC.KeepAlive(this);
			return tokens;
		}

		public unsafe void Release(int definitionId)
		{
			NativeMethods.ReleaseModule(handle, (ushort)definitionId);
			GC.KeepAlive(this);
		}
	}
}
