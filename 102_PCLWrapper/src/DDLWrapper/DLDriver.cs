using System;
using System.Collections.Generic;

namespace DDLWrapper
{
	/// <summary>
	/// A datalink driver: sends PDUs for a client of the adapter.
	/// </summary>
	public abstract class DLDriver : IDisposable
	{
		~DLDriver()
		{
			Dispose(false);
		}

		public abstract bool sendMessage(sbyte clientID, List<byte> pxTxPdu, ushort pduLength);

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}
}
