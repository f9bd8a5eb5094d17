namespace Torlalor.UpdateManager.FCL_Wrappers
{
	using System;
	using System.IO;

	/// <summary>
	/// Wrapper type for <see cref="DirectoryInfo"/>. This is the default wrapper type used when a path to a
	/// directory is specified.
	/// </summary>
	public class DirectoryInfoWrapper : IDirectoryInfo
	{
		/// <summary>
		/// The DirectoryInfo is created once and never refreshed, so Exists may report the state
		/// cached at its first read rather than the current disk state.
		/// </summary>
		private DirectoryInfo info;

		/// <summary>
		/// Creates a new instance of the <see cref="DirectoryInfoWrapper"/> class.
		/// </summary>
		/// <param name="path">The path to the directory to encapsulate.</param>
		public DirectoryInfoWrapper (string path)
		{
			// The path is resolved against the current working directory when relative; the
			// directory itself need not exist yet.
			this.info = new DirectoryInfo (path);
		}

		#region IDirectoryInfo Members

		/// <summary>
		/// Gets a value indicating whether the directory exists.
		/// </summary>
		/// <value>
		/// <b>true</b> if the directory exists; otherwise, <b>false</b>.
		/// </value>
		public Boolean Exists
		{
			get { return (this.info.Exists); }
		}

		/// <summary>
		/// Creates a directory.
		/// </summary>
		public void Create ()
		{
			// Creating a directory that already exists does nothing and raises no error.
			this.info.Create ();
		}

		/// <summary>
		/// Gets the full path of the directory.
		/// </summary>
		/// <value>The full path of the directory.</value>
		public String FullName
		{
			get { return (this.info.FullName); }
		}

		#endregion
	}
}
