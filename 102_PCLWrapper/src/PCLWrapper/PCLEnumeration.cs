/*
 * Wraps a native enumeration value kept by PCLValue and reads its number straight from native
 * memory; disposal defers to the base class.
 */
using System;
using System.Runtime.ExceptionServices;

namespace PCLWrapper
{
	public class PCLEnumeration : PCLValue
	{
		public unsafe PCLEnumeration(Disposal.xJ* enumValue, bool deleteValue)
			: base(enumValue, deleteValue)
		{
		}

		private void ReleaseManagedResources()
		{
		}

		public unsafe int getNumericValue()
		{
			Disposal.Qe* value = (Disposal.Qe*)base._pclValue;
			Module1.kgk((Disposal.xJ*)value);
			// Returns the 32-bit int at byte offset 8, read after kgk is called on the object.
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
					// The finally block makes base cleanup run even if the release step throws.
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
