namespace Torlalor.UpdateManager.FCL_Wrappers
{
	using System;
	using System.IO;

	/// <summary>
	/// Wrapper type for <see cref="DriveInfo"/>. This is the default wrapper type used when a path to a
	/// drive is specified.
	/// </summary>
	public class DriveInfoWrapper : IDriveInfo
	{
		/// <summary>
		/// Only free space is exposed, so substitutes in tests need to provide just this one value.
		/// </summary>
		private DriveInfo driveInfo;

		/// <summary>
		/// Creates a new instance of the <see cref="DriveInfoWrapper"/> class.
		/// </summary>
		/// <param name="path">The path to the drive to encapsulate (for example, "C:\").</param>
		public DriveInfoWrapper (String path)
		{
			// A drive letter or a root such as "C:\" is expected; anything else makes DriveInfo
			// throw ArgumentException.
			this.driveInfo = new DriveInfo (path);
		}

		#region IDriveInfo Members

		/// <summary>
		/// Gets the amount of available free space on a drive, in bytes.
		/// </summary>
		/// <value>The amount of free space available on the drive, in bytes.</value>
		public Int64 AvailableFreeSpace
		{
			// This is the space open to the current user, which quotas can make smaller than the
			// drive's total free space.
			get { return (this.driveInfo.AvailableFreeSpace); }
		}

		#endregion
	}
}
