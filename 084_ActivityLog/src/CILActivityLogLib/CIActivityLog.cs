using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace CILActivityLogLib
{
    /// <summary>
    /// The activity log behind ICIActivityLog, in place of the CILActivityLogLib COM server, which is
    /// neither in this code nor served. Each record is one line of the log file: its time and its
    /// text, the record's values joined by tabs; an encrypted record's text is protected for the
    /// current user (the data protection API) and written in base 64 after a mark.
    /// </summary>
    public class CIActivityLog : ICIActivityLog
    {
        private const string EncryptedMark = "#ENC#";
        private static readonly object syncObj = new object();

        /// <summary>
        /// The activity log of the suite: Torlalor\Logs\ActivityLog.log under the common application
        /// data folder, beside the message log.
        /// </summary>
        public CIActivityLog()
            : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Torlalor", "Logs", "ActivityLog.log"))
        {
        }

        public CIActivityLog(string logFilePath)
        {
            LogFilePath = logFilePath;
        }

        public string LogFilePath { get; private set; }

        /// <summary>
        /// Appends a record: varLogInfo is its text or an array of its values.
        /// </summary>
        public void LogRecord(object varLogInfo, bool encryptMessage = false)
        {
            IEnumerable<object> values = varLogInfo as IEnumerable<object> ?? new[] { varLogInfo };
            string message = string.Join("\t", values.Select(value => Convert.ToString(value).Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ')));
            if (encryptMessage)
            {
                message = EncryptedMark + Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(message), null, DataProtectionScope.CurrentUser));
            }
            lock (syncObj)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(LogFilePath)));
                File.AppendAllText(LogFilePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + message + Environment.NewLine);
            }
        }

        /// <summary>
        /// The text of each record of the log, oldest first, encrypted records decrypted; none when
        /// the log has not been written yet.
        /// </summary>
        public IList<string> ReadRecords()
        {
            List<string> records = new List<string>();
            if (!File.Exists(LogFilePath))
            {
                return records;
            }
            lock (syncObj)
            {
                foreach (string line in File.ReadAllLines(LogFilePath).Where(line => line.Length > 0))
                {
                    string message = line.Substring(line.IndexOf('\t') + 1);
                    if (message.StartsWith(EncryptedMark, StringComparison.Ordinal))
                    {
                        message = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(message.Substring(EncryptedMark.Length)), null, DataProtectionScope.CurrentUser));
                    }
                    records.Add(message);
                }
            }
            return records;
        }
    }
}
