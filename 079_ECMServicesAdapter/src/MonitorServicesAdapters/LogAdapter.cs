using System.IO;
using System.Runtime.InteropServices;

namespace ECMServicesAdapter.MonitorServicesAdapters
{
    /// <summary>
    /// The data log of a monitor service, for legacy clients: wraps the kernel's logger.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class LogAdapter : ECMSERVICESAPILib.ILog
    {
        private Torlalor.INSITE.Kernel.ECMServicesAPI.ILogger logger;
        private int logId;

        /// <param name="logId"> The id of the monitor service whose log this is </param>
        public LogAdapter(Torlalor.INSITE.Kernel.ECMServicesAPI.ILogger adaptee, int logId)
        {
            logger = adaptee;
            this.logId = logId;
        }

        /// <summary>
        /// Copies a log file to another place, overwriting what is there.
        /// </summary>
        public void TransferSourceToDestination(string sourceLocation, string destinationLocation)
        {
            File.Copy(sourceLocation, destinationLocation, true);
        }

        public int AutoWriteFrequency
        {
            get { return logger.AutoWriteFrequency; }
            set { logger.AutoWriteFrequency = value; }
        }

        public int LogID
        {
            get { return logId; }
        }

        /// <summary>
        /// Writes what the logger holds to the log file and keeps it.
        /// </summary>
        public void Flush()
        {
            logger.SaveLogFile(false);
        }

        /// <summary>
        /// Writes what the logger holds to the log file and clears it.
        /// </summary>
        public void AutoWriteLogFile()
        {
            logger.SaveLogFile(true);
        }
    }
}
