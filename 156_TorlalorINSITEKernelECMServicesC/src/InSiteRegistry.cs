using System;
using System.IO;
using Microsoft.Win32;

namespace Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45
{
    /// <summary>
    /// Where the kernel's files are: the "KernelPath" value under the kernel's registry paths, or
    /// the folder of this assembly when the value is missing.
    /// </summary>
    internal static class InSiteRegistry
    {
        private const string PathsKey = @"SOFTWARE\Torlalor\Intelect\INSITE\6.0\System\Kernel\CS\Paths";

        /// <summary>The kernel folder, ending with a directory separator.</summary>
        internal static string KernelPath
        {
            get
            {
                string path = null;
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(PathsKey))
                {
                    path = key == null ? null : key.GetValue("KernelPath") as string;
                }
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.GetDirectoryName(typeof(InSiteRegistry).Assembly.Location);
                }
                return path.EndsWith(Path.DirectorySeparatorChar.ToString()) ? path : path + Path.DirectorySeparatorChar;
            }
        }

        internal static FileSystem GetFileSystem()
        {
            return new FileSystem();
        }

        /// <summary>
        /// Reads the kernel's files.
        /// </summary>
        internal class FileSystem
        {
            /// <summary>Reads the file named by text and puts its contents in its place.</summary>
            public void ReadAllText(ref string text)
            {
                text = File.ReadAllText(text);
            }
        }
    }
}
