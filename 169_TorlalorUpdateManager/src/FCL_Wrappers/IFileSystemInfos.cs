using System;
using System.IO;

namespace Torlalor.UpdateManager.FCL_Wrappers
{
    /// <summary>The parts of <see cref="FileInfo"/> that the downloader uses.</summary>
    public interface IFileInfo
    {
        bool Exists { get; }

        long Length { get; }

        string DirectoryName { get; }

        DateTime CreationTime { get; }

        DateTime LastWriteTime { get; }

        string FullName { get; }

        void Delete();
    }

    /// <summary>The parts of <see cref="DirectoryInfo"/> that the downloader uses.</summary>
    public interface IDirectoryInfo
    {
        bool Exists { get; }

        string FullName { get; }

        void Create();
    }

    /// <summary>The parts of <see cref="DriveInfo"/> that the downloader uses.</summary>
    public interface IDriveInfo
    {
        long AvailableFreeSpace { get; }
    }

    /// <summary>The parts of an HTTP response that the downloader uses.</summary>
    public interface IHttpWebResponse : IDisposable
    {
        long ContentLength { get; }

        DateTime LastModified { get; }

        void Close();

        Stream GetResponseStream();
    }
}
