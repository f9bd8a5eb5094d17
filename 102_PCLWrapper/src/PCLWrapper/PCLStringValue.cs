/*
 * Wraps a native string value through PCLValue with no accessor of its own; only disposal is
 * customised.
 */
using System.Runtime.ExceptionServices;

namespace PCLWrapper
{
	public class PCLStringValue : PCLValue
	{
		public unsafe PCLStringValue(Disposal.xJ* stringValue, bool deleteValue)
			: base(stringValue, deleteValue)
		{
		}

		private void ReleaseManagedResources()
		{
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			// The managed path runs the empty release hook first; the finalizer path (false) goes
			// straight to the base.
			if (disposing)
			{
				try
				{
					ReleaseManagedResources();
				}
				finally
				{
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
