/*
 * Immutable progress report of a template transfer, holding a status and a completion percentage.
 * Both are fixed in the constructor, and the percentage is stored without a range check.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	[ComVisible(false)]
	public class TemplateTransferEventArgs : EventArgs
	{
		private TemplateTransferStatus status;

		private int percentComplete;

		public TemplateTransferEventArgs(TemplateTransferStatus status, int percentComplete)
		{
			this.status = status;
			this.percentComplete = percentComplete;
		}

		public TemplateTransferStatus Status
		{
			get
			{
				return status;
			}
		}

		public int PercentComplete
		{
			get
			{
				return percentComplete;
			}
		}
	}
}
