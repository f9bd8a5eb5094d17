using System;
using System.Runtime.InteropServices;

namespace PCLWrapper
{
	/// <summary>
	/// Wraps one native PCL value; the kinds read their data from it. With deleteValue the wrapper
	/// owns the native value and frees it when disposed.
	/// </summary>
	public class PCLValue : IDisposable
	{
		protected unsafe Disposal.xJ* _pclValue;

		private bool _deleteValue;

		public unsafe PCLValue(Disposal.xJ* pclValue, bool deleteValue)
		{
			_pclValue = pclValue;
			_deleteValue = deleteValue;
		}

		~PCLValue()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual unsafe void Dispose(bool disposing)
		{
			if (_deleteValue && _pclValue != null)
			{
				Marshal.FreeHGlobal((IntPtr)_pclValue);
			}
			_pclValue = null;
		}
	}
}
