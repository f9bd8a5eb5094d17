// Stand-in for Xceed Zip for .NET (Xceed.Zip, Xceed.FileSystem, Xceed.Compression), which cannot be
// had: the members the Update Manager calls, reading and extracting zip archives through DotNetZip
// (Ionic.Zip). Only disk files and folders are provided; the licence key is only stored.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Ionic.Zip;

namespace Xceed.Compression
{
    /// <summary>Supplies the AES cipher used for encrypted zip entries.</summary>
    public interface IAesAlgorithmManager
    {
        SymmetricAlgorithm CreateAesAlgorithm();
    }
}

namespace Xceed.FileSystem
{
    /// <summary>Receives the progress events of file system operations.</summary>
    public class FileSystemEvents
    {
    }

    /// <summary>A file or folder of a file system.</summary>
    public abstract class FileSystemItem
    {
        /// <summary>The item's path within its file system.</summary>
        public abstract string FullName { get; }

        public abstract bool Exists { get; }

        public string Name
        {
            get { return Path.GetFileName(FullName.TrimEnd('\\', '/')); }
        }
    }

    public abstract class AbstractFile : FileSystemItem
    {
    }

    public abstract class AbstractFolder : FileSystemItem
    {
        /// <summary>The files of the folder, and of its subfolders when recursive.</summary>
        public abstract AbstractFile[] GetFiles(bool recursive);

        /// <summary>The subfolders of the folder, and theirs when recursive.</summary>
        public abstract AbstractFolder[] GetFolders(bool recursive);
    }

    /// <summary>A file on disk.</summary>
    public class DiskFile : AbstractFile
    {
        private readonly string path;

        public DiskFile(string fullName)
        {
            path = fullName;
        }

        public override string FullName
        {
            get { return path; }
        }

        public override bool Exists
        {
            get { return File.Exists(path); }
        }
    }

    /// <summary>A folder on disk.</summary>
    public class DiskFolder : AbstractFolder
    {
        private readonly string path;

        public DiskFolder(string fullName)
        {
            path = fullName;
        }

        public override string FullName
        {
            get { return path; }
        }

        public override bool Exists
        {
            get { return Directory.Exists(path); }
        }

        public override AbstractFile[] GetFiles(bool recursive)
        {
            List<AbstractFile> files = new List<AbstractFile>();
            foreach (string file in Directory.GetFiles(path, "*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
            {
                files.Add(new DiskFile(file));
            }
            return files.ToArray();
        }

        public override AbstractFolder[] GetFolders(bool recursive)
        {
            List<AbstractFolder> folders = new List<AbstractFolder>();
            foreach (string folder in Directory.GetDirectories(path, "*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
            {
                folders.Add(new DiskFolder(folder));
            }
            return folders.ToArray();
        }
    }
}

namespace Xceed.Zip
{
    using Xceed.FileSystem;

    /// <summary>Holds the licence key of the zip component.</summary>
    public static class Licenser
    {
        public static string LicenseKey { get; set; }
    }

    /// <summary>A file inside a zip archive; its name is its path in the archive.</summary>
    public class ZippedFile : AbstractFile
    {
        private readonly string fullName;

        internal ZippedFile(string fullName)
        {
            this.fullName = fullName;
        }

        public override string FullName
        {
            get { return fullName; }
        }

        public override bool Exists
        {
            get { return true; }
        }
    }

    /// <summary>A folder inside a zip archive; its name is its path in the archive.</summary>
    public class ZippedFolder : AbstractFolder
    {
        private readonly ZipArchive archive;
        private readonly string fullName;

        internal ZippedFolder(ZipArchive archive, string fullName)
        {
            this.archive = archive;
            this.fullName = fullName;
        }

        public override string FullName
        {
            get { return fullName; }
        }

        public override bool Exists
        {
            get { return true; }
        }

        public override AbstractFile[] GetFiles(bool recursive)
        {
            return archive.GetFiles(fullName, recursive);
        }

        public override AbstractFolder[] GetFolders(bool recursive)
        {
            return archive.GetFolders(fullName, recursive);
        }
    }

    /// <summary>
    /// A zip archive stored in a file: the root folder of its entries. Paths of entries use the
    /// platform's directory separator and have no leading separator.
    /// </summary>
    public class ZipArchive : AbstractFolder
    {
        private readonly AbstractFile zipFile;

        public ZipArchive(AbstractFile zipFile)
        {
            if (zipFile == null)
            {
                throw new ArgumentNullException("zipFile");
            }
            if (!zipFile.Exists)
            {
                throw new FileNotFoundException("The zip file does not exist.", zipFile.FullName);
            }
            this.zipFile = zipFile;
        }

        /// <summary>The AES cipher source for encrypted entries (DotNetZip uses its own).</summary>
        public static Xceed.Compression.IAesAlgorithmManager AesAlgorithmManager { get; set; }

        public string DefaultDecryptionPassword { get; set; }

        public string DefaultEncryptionPassword { get; set; }

        public override string FullName
        {
            get { return string.Empty; }
        }

        public override bool Exists
        {
            get { return zipFile.Exists; }
        }

        public override AbstractFile[] GetFiles(bool recursive)
        {
            return GetFiles(string.Empty, recursive);
        }

        public override AbstractFolder[] GetFolders(bool recursive)
        {
            return GetFolders(string.Empty, recursive);
        }

        /// <summary>
        /// Extracts the files whose names match the filter (wildcards * and ?) into the folder,
        /// keeping their paths; with recursive, the files of subfolders too.
        /// </summary>
        public void CopyFilesTo(FileSystemEvents events, object filter, AbstractFolder destinationFolder, bool recursive, bool replaceExistingFiles)
        {
            Regex match = WildcardToRegex(filter == null ? "*" : filter.ToString());
            using (ZipFile zip = ZipFile.Read(zipFile.FullName))
            {
                foreach (ZipEntry entry in zip)
                {
                    if (entry.IsDirectory)
                    {
                        continue;
                    }
                    string name = entry.FileName.TrimEnd('/');
                    if (!recursive && name.Contains("/"))
                    {
                        continue;
                    }
                    if (!match.IsMatch(name.Substring(name.LastIndexOf('/') + 1)))
                    {
                        continue;
                    }
                    string target = Path.Combine(destinationFolder.FullName, name.Replace('/', Path.DirectorySeparatorChar));
                    if (File.Exists(target) && !replaceExistingFiles)
                    {
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    using (FileStream output = new FileStream(target, FileMode.Create, FileAccess.Write))
                    {
                        if (entry.UsesEncryption)
                        {
                            entry.ExtractWithPassword(output, DefaultDecryptionPassword);
                        }
                        else
                        {
                            entry.Extract(output);
                        }
                    }
                }
            }
        }

        internal AbstractFile[] GetFiles(string folder, bool recursive)
        {
            List<AbstractFile> files = new List<AbstractFile>();
            foreach (string name in EntryNames(false))
            {
                if (IsBelow(name, folder, recursive))
                {
                    files.Add(new ZippedFile(ToLocal(name)));
                }
            }
            return files.ToArray();
        }

        internal AbstractFolder[] GetFolders(string folder, bool recursive)
        {
            List<AbstractFolder> folders = new List<AbstractFolder>();
            foreach (string name in EntryNames(true))
            {
                if (IsBelow(name, folder, recursive))
                {
                    folders.Add(new ZippedFolder(this, ToLocal(name)));
                }
            }
            return folders.ToArray();
        }

        /// <summary>The paths ('/'-separated) of the archive's files, or of its folders, including folders only implied by file paths.</summary>
        private List<string> EntryNames(bool folders)
        {
            List<string> names = new List<string>();
            using (ZipFile zip = ZipFile.Read(zipFile.FullName))
            {
                foreach (ZipEntry entry in zip)
                {
                    string name = entry.FileName.TrimEnd('/');
                    if (!folders)
                    {
                        if (!entry.IsDirectory)
                        {
                            names.Add(name);
                        }
                        continue;
                    }
                    string folder = entry.IsDirectory ? name : (name.Contains("/") ? name.Substring(0, name.LastIndexOf('/')) : string.Empty);
                    while (folder.Length > 0)
                    {
                        if (!names.Contains(folder))
                        {
                            names.Add(folder);
                        }
                        folder = folder.Contains("/") ? folder.Substring(0, folder.LastIndexOf('/')) : string.Empty;
                    }
                }
            }
            return names;
        }

        private static bool IsBelow(string name, string folder, bool recursive)
        {
            string prefix = folder.Length == 0 ? string.Empty : folder.Replace(Path.DirectorySeparatorChar, '/') + "/";
            if (!name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) || name.Length == prefix.Length)
            {
                return false;
            }
            return recursive || name.IndexOf('/', prefix.Length) < 0;
        }

        private static string ToLocal(string name)
        {
            return name.Replace('/', Path.DirectorySeparatorChar);
        }

        private static Regex WildcardToRegex(string pattern)
        {
            // "*.*" matches every name, with or without an extension, as in Xceed.
            if (pattern == "*.*")
            {
                pattern = "*";
            }
            return new Regex("^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
        }
    }
}
