/*
 * Wraps a native integer value kept by PCLValue and returns it as an int; disposal follows the
 * same pattern as the other value wrappers.
 */
using System;
using System.Runtime.ExceptionServices;

namespace PCLWrapper
{
	public class PCLInteger : PCLValue
	{
		public unsafe PCLInteger(Disposal.xJ* intValue, bool deleteValue)
			: base(intValue, deleteValue)
		{
		}

		private void ReleaseManagedResources()
		{
		}

		public unsafe int getIntValue()
		{
			Disposal.Qk* value = (Disposal.Qk*)base._pclValue;
			Module1.kgk((Disposal.xJ*)value);
			// Reads 32 bits at byte offset 8 of the native object, only after the kgk call.
			return *(int*)((nint)value + 8);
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
					// Base disposal sits in finally so the native value is still handled if
					// ReleaseManagedResources fails.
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
