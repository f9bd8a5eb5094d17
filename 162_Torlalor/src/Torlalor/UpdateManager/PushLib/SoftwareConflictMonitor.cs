using System.Diagnostics;
using System.IO;

namespace Torlalor.UpdateManager.PushLib
{
    /// <summary>
    /// Tells whether software that an INSITE U, LSAT or Manuals push update must not be installed
    /// beside is running: the INSITE application, which uses all three.
    /// </summary>
    internal static class SoftwareConflictMonitor
    {
        /// <summary>
        /// True while an INSITE process runs.
        /// </summary>
        public static bool HasConflict()
        {
            Process[] processes = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(UpdateManagerConstants.INSITE_ExeName));
            try
            {
                return processes.Length > 0;
            }
            finally
            {
                foreach (Process process in processes)
                {
                    process.Dispose();
                }
            }
        }
    }
}
