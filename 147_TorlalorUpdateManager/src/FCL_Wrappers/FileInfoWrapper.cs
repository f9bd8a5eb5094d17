namespace Torlalor.UpdateManager.FCL_Wrappers
{
  using System;
  using System.IO;

  /// <summary>
  /// Wrapper type for <see cref="FileInfo"/>. This is the default wrapper type used when a path to a
  /// file is specified.
  /// </summary>
  public class FileInfoWrapper : IFileInfo
  {
    /// <summary>
    /// FileInfo caches its state when first read, so Exists, Length and the times can lag behind
    /// changes made on disk later.
    /// </summary>
    private FileInfo info;

    /// <summary>
    /// Creates a new instance of the <see cref="FileInfoWrapper"/> class.
    /// </summary>
    /// <param name="fileName">The name of the file to encapsulate.</param>
    public FileInfoWrapper(String fileName)
    {
      // A relative name is resolved against the current working directory, and the file is not
      // opened or checked here.
      info = new FileInfo(fileName);
    }

    #region IFileInfo Members

    /// <summary>
    /// Gets a value indicating whether the file exists.
    /// </summary>
    /// <value>
    /// <b>true</b> if the file exists; otherwise, <b>false</b>.
    /// </value>
    public Boolean Exists
    {
      // This returns false rather than throwing when the path is invalid or cannot be accessed.
      get { return info.Exists; }
    }

    /// <summary>
    /// Gets the size, in bytes, of the current file.
    /// </summary>
    /// <value>The size, in bytes, of the current file.</value>
    public Int64 Length
    {
      // Reading the length throws FileNotFoundException when the file is missing, so check Exists
      // first.
      get { return info.Length; }
    }

    /// <summary>
    /// Gets a string representing the directory's full path.
    /// </summary>
    /// <value>A string representing the directory's full path.</value>
    public String DirectoryName
    {
      // This can be null when the path is a root, since a root has no parent directory.
      get { return info.DirectoryName; }
    }

    /// <summary>
    /// Gets the creation time of the current file.
    /// </summary>
    /// <value>The creation time of the current file.</value>
    public DateTime CreationTime
    {
      // These are local times; compare them with other local times or convert them first.
      get { return info.CreationTime; }
    }

    /// <summary>
    /// Gets the time the current file was last written.
    /// </summary>
    /// <value>The time the current file was last written.</value>
    public DateTime LastWriteTime
    {
      get { return info.LastWriteTime; }
    }

    /// <summary>
    /// Gets the full path of the file.
    /// </summary>
    /// <value>The full path of the file.</value>
    /// <exception cref="System.IO.PathTooLongException">The fully qualified path
    /// and file name is 260 or more characters long.</exception>
    /// <exception cref="System.Security.SecurityException">The caller does not have the required
    /// permission.</exception>
    public String FullName
    {
      get { return info.FullName; }
    }

    /// <summary>
    /// Deletes the file.
    /// </summary>
    /// <exception cref="System.IO.IOException">
    /// <para>The target file is open or memory-mapped on a computer running Microsoft Windows NT.</para>
    /// <para>-or-</para>
    /// <para>There is an open handle on the file, and the operating system is Windows 98 or Windows 98 Second
    /// Edition (SE).</para>
    /// <para>-or-</para>
    /// <para>In the .NET Compact Framework, files are opened exclusively.</para>
    /// </exception>
    /// <exception cref="System.UnauthorizedAccessException"><see cref="FullName"/> is
    /// read-only or is a directory.</exception>
    /// <exception cref="System.IO.PathTooLongException">
    /// <para>The specified path, file name, or both are too long. The fully qualified file name must be less
    /// than 260 characters, and the directory name must be less than 248 characters.</para>
    /// <para>-or-</para>
    /// <para>Permission to view the path is required.</para>
    /// </exception>
    /// <exception cref="System.Security.SecurityException">
    /// <para>The caller does not have code access permission to delete the file.</para>
    /// <para>-or-</para>
    /// <para>The file is being deleted from a network share. </para>
    /// </exception>
    public void Delete()
    {
      // Deleting a file that does not exist raises no error, so deleting twice is harmless.
      info.Delete();
    }

    #endregion
  }
}
