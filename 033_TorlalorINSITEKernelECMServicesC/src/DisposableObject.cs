using System;
using System.Runtime.ConstrainedExecution;

namespace Torlalor.INSITE.Kernel.ECMServicesCommonTypes
{
	/// <summary>
	/// Class for implementing the IDisposable interface.
	/// </summary>
	public abstract class DisposableObject : CriticalFinalizerObject, IDisposable
	{
		// private variables
		private object _unmanagedApiObject = null;
		private bool _disposed = false;

		/// <summary>
		/// Constructor
		/// </summary>
		protected DisposableObject()
		{
		}

		/// <summary>
		/// Clean up the object.
		/// </summary>
		protected virtual void CleanUp()
		{
		}

		/// <summary>
		/// Checks if the object has been disposed.
		/// </summary>
		protected bool Disposed
		{
			get { return _disposed; }
		}

		#region IDisposable Members

		/// <summary>
		/// Dispose the object.
		/// </summary>
		public void Dispose()
		{
			if (this._disposed != false) return;
			{
			    this.CleanUp();
			    if (this._unmanagedApiObject != null)
			    {
			        GC.SuppressFinalize(this._unmanagedApiObject);
			        this._unmanagedApiObject = null;
			    }
			    this._disposed = true;
			}
		}

		#endregion
	}
}
