/*
 * Wraps a native unsigned integer kept by PCLValue and exposes it as a uint; cleanup is left to
 * the base class.
 */
using System;
using System.Runtime.ExceptionServices;

namespace PCLWrapper
{
	public class PCLUnsignedInteger : PCLValue
	{
		public unsafe PCLUnsignedInteger(Disposal.xJ* uIntValue, bool deleteValue)
			: base(uIntValue, deleteValue)
		{
		}

		private void ReleaseManagedResources()
		{
		}

		public unsafe uint getUnsignedIntValue()
		{
			Disposal.QQ* value = (Disposal.QQ*)base._pclValue;
			Module1.kgk((Disposal.xJ*)value);
			// Reads the field as a signed int, then casts it; in an unchecked context the bits are
			// kept, so -1 becomes 4294967295.
			return (uint)(*(int*)((nint)value + 8));
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					ReleaseManagedResources();
				}
				finally
				{
					// This always runs, so the base still releases its pointer when disposing is
					// true.
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
	}
}
