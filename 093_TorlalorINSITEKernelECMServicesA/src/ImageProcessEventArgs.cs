/*
 * Carries one progress report of an image process: its status, a completion percentage and the
 * image section being worked on. All three are set once in the constructor and only read
 * afterwards.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
	[ComVisible(false)]
	public class ImageProcessEventArgs : EventArgs
	{
		private ImageProcessStatus status;

		/// <summary>
		/// Stored unchecked, so nothing here keeps it within 0 to 100.
		/// </summary>
		private int percentComplete;

		private ImageSectionInProcess sectionInProcess;

		public ImageProcessEventArgs(ImageProcessStatus status, int percentComplete, ImageSectionInProcess sectionInProcess)
		{
			this.status = status;
			this.percentComplete = percentComplete;
			this.sectionInProcess = sectionInProcess;
		}

		public ImageProcessStatus Status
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

		public ImageSectionInProcess SectionInProcess
		{
			get
			{
				return sectionInProcess;
			}
		}
	}
}
