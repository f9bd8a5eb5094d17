using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	/// <summary>
	/// Hidden from COM and raised only to .NET handlers.
	/// </summary>
	[ComVisible(false)]
	public class ImageProcessEventArgs : EventArgs
	{
		private ImageProcessStatus status;

		private int percentComplete;

		private ImageSectionInProcess sectionInProcess;

		/// <summary>
		/// Nothing is stored, so PercentComplete reads 0 and Status and SectionInProcess read their
		/// enums' zero values.
		/// </summary>
		public ImageProcessEventArgs(ImageProcessStatus status, int percentComplete, ImageSectionInProcess sectionInProcess)
		{
		}

		public ImageProcessStatus Status
		{
			get
			{
				return default(ImageProcessStatus);
			}
		}

		public int PercentComplete
		{
			get
			{
				return 0;
			}
		}

		public ImageSectionInProcess SectionInProcess
		{
			get
			{
				return default(ImageSectionInProcess);
			}
		}
	}
}
