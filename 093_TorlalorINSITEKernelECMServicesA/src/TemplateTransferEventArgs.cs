using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>
	/// Hidden from COM and raised only to .NET handlers.
	/// </summary>
	[ComVisible(false)]
	public class TemplateTransferEventArgs : EventArgs
	{
		private TemplateTransferStatus status;

		private int percentComplete;

		/// <summary>
		/// The arguments are dropped, so both properties read zero values.
		/// </summary>
		public TemplateTransferEventArgs(TemplateTransferStatus status, int percentComplete)
		{
		}

		public TemplateTransferStatus Status
		{
			get
			{
				return default(TemplateTransferStatus);
			}
		}

		public int PercentComplete
		{
			get
			{
				return 0;
			}
		}
	}
}
