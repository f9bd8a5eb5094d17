/*
 * Writes the update manager's trace log through native functions in DllImports, configured from an
 * optional Logger.xml. OpenLogger and CloseLogger form a counted pair guarded by lockObj. Only the
 * first open reads the settings, names the log file, encrypts selected settings files and moves
 * them into a CUM_Logs folder, prunes old logs, rotates or recreates the current log and enables
 * native tracing. Only the last close disables tracing. Every later entry runs the same size
 * check, which rotates the log into at most three numbered backups.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
using System.Xml.Serialization;
using Torlalor.UpdateManager.Unmanaged;

namespace Torlalor.UpdateManager.Utilities
{
  public class Logger : ILogger
  {
    /// <summary>
    /// Created eagerly when the type loads, so every caller of DefaultInstance shares one logger
    /// and one open count.
    /// </summary>
    private static ILogger defaultInstance = (ILogger) new Logger();
    private object lockObj = new object();
    /// <summary>
    /// Set by the first OpenLogger and cleared by the final CloseLogger; only TryLogEntry consults
    /// it, while LogEntry writes regardless.
    /// </summary>
    private bool logOpened;
    private LoggerSettings loggerSettings;
    /// <summary>
    /// Number of OpenLogger calls not yet matched by CloseLogger; setup runs only while it is zero.
    /// </summary>
    private uint imageEnabled;
    /// <summary>
    /// Full log path, assigned only when LogToFile is on; while it is null or empty, LogEntry skips
    /// the rotation check.
    /// </summary>
    private string fullLogName;
    /// <summary>
    /// Native library handle shared by all instances; it stays zero until a load succeeds, and
    /// callers test it before FileEncrypt or EnableMessageTrace.
    /// </summary>
    private static IntPtr hLibrary = IntPtr.Zero;

    public static ILogger DefaultInstance
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => Logger.defaultInstance;
    }

    public string LogFilename { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

    public bool FlushEveryEntry { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Logger()
    {
      this.LogFilename = string.Empty;
      this.FlushEveryEntry = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private T LoadConfig<T>(string file)
    {
      // Throws if the file is missing or does not deserialize as T; the using block closes the
      // stream either way.
      using (FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read))
        return (T) new XmlSerializer(typeof (T)).Deserialize((Stream) fileStream);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ReadLoggerXml()
    {
      // The relative path resolves against the current working directory, not against the settings
      // folder.
      if (new FileInfo("Logger.xml").Exists)
      {
        this.loggerSettings = this.LoadConfig<LoggerSettings>("Logger.xml");
      }
      else
      {
        // Without the file, the defaults append to one file with no timestamp in its name and
        // write to neither the console nor the debugger.
        this.loggerSettings.Append = true;
        this.loggerSettings.LogToConsole = false;
        this.loggerSettings.LogToDebugger = false;
        this.loggerSettings.LogToFile = true;
        this.loggerSettings.TimeStampedFileName = false;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OpenLogger() => this.OpenLogger("UpdateManager");

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void HandlLogFile(string fullLogName)
    {
      // All exceptions are swallowed, so a failed rotation never stops logging and the check
      // simply repeats on the next entry.
      try
      {
        FileInfo fileInfo = new FileInfo(fullLogName);
        // Rotation starts only above 10485760 bytes (10 * 1024 * 1024, i.e. 10 MB); a missing or
        // smaller log is left alone.
        if (!fileInfo.Exists || fileInfo.Length <= 10485760L)
          return;
        // Finds the first free backup number; for example, with .Backup1 and .Backup2 present, num
        // ends at 3.
        int num = 1;
        while (new FileInfo(fullLogName + ".Backup" + (object) num).Exists)
          ++num;
        // While a slot from 1 to 3 is free, the log moves into it; once all three exist, the
        // backup with the oldest last write time is overwritten instead.
        if (num <= 3)
        {
          FileInfo logFile = new FileInfo(fullLogName);
          string str = fullLogName + ".Backup" + (object) num;
          FileInfo fileInfo1 = new FileInfo(str);
          if (fileInfo1.Exists)
            fileInfo1.Delete();
          if (!logFile.Exists)
            return;
          File.Move(fullLogName, str);
          logFile.Delete();
        }
        else
        {
          FileInfo logFile = new FileInfo(fullLogName);
          string oldestBackUpFile = this.GetOldestBackUpFile(fullLogName);
          FileInfo backupFile = new FileInfo(oldestBackUpFile);
          if (backupFile.Exists)
            backupFile.Delete();
          if (!logFile.Exists)
            return;
          File.Move(fullLogName, oldestBackUpFile);
          logFile.Delete();
        }
      }
      catch (Exception ex)
      {
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void RemoveStaleLogs()
    {
      string[] strArray = new string[4]
      {
        "*.log",
        "Trace*.txt",
        "Downloader*.txt",
        "Retry*.txt"
      };
      DirectoryInfo directoryInfo = new DirectoryInfo(UpdateManagerConstants.SettingsFolder);
      List<FileInfo> fileInfoList = new List<FileInfo>();
      foreach (string searchPattern in strArray)
        fileInfoList.AddRange((IEnumerable<FileInfo>) directoryInfo.GetFiles(searchPattern));
      foreach (FileInfo fileInfo in fileInfoList.ToArray())
      {
        // Matched files whose names do not end in .log or .Backup1 to .Backup3 are deleted
        // outright; the rest are kept unless larger than 104857600 bytes (100 MB).
        if (!fileInfo.Name.EndsWith(".log") && !fileInfo.Name.EndsWith(".Backup1") && !fileInfo.Name.EndsWith(".Backup2") && !fileInfo.Name.EndsWith(".Backup3"))
          fileInfo.Delete();
        else if (fileInfo.Length > 104857600L)
          fileInfo.Delete();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void LoadUnmanagedDllImports()
    {
      // Loads the native helper from the 32-bit Program Files common folder; callers check the
      // stored handle for zero before using it.
      Logger.hLibrary = DllImports.LoadLibrary(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "Common Files\\PACCARFLS.UpdateCenter\\QL\\Util.dll"));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void EnableLogEncryption()
    {
      string settingsFolder = UpdateManagerConstants.SettingsFolder;
      // Each listed file that exists is encrypted in place by the native FileEncrypt. A zero
      // return moves it into CUM_Logs, replacing any earlier copy; any other return leaves it in
      // place.
      string[] strArray = new string[4]
      {
        "Logger.xml",
        "Trace.txt",
        "manifest.xml",
        "AvailableUpdates.xml"
      };
      string path = Path.Combine(settingsFolder, "CUM_Logs");
      foreach (string path2 in strArray)
      {
        string fileName = Path.Combine(settingsFolder, path2);
        if (File.Exists(fileName))
        {
          if (!Directory.Exists(path))
            Directory.CreateDirectory(path);
          Logger.LoadUnmanagedDllImports();
          if (IntPtr.Zero != Logger.hLibrary)
          {
            try
            {
              if (DllImports.FileEncrypt(fileName) == 0)
              {
                if (File.Exists(Path.Combine(path, path2)))
                  File.Delete(Path.Combine(path, path2));
                File.Move(fileName, Path.Combine(path, path2));
              }
            }
            catch (Exception ex)
            {
              // An exception from encrypting or moving one file is shown in a message box, and the
              // loop continues with the next file.
              int num = (int) MessageBox.Show(ex.ToString());
            }
          }
        }
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private string GetOldestBackUpFile(string fullLogName)
    {
      // Keeps whichever of .Backup1 to .Backup3 has the earliest LastWriteTime; HandlLogFile calls
      // this only after finding all three present.
      FileInfo fileInfo = (FileInfo) null;
      if (!string.IsNullOrEmpty(fullLogName))
      {
        for (int index = 1; index <= 3; ++index)
        {
          FileInfo fileInfo1 = new FileInfo(fullLogName + ".Backup" + (object) index);
          if (fileInfo1.Exists && index == 1)
            fileInfo = fileInfo1;
          if (index > 1 && fileInfo1.Exists && fileInfo.LastWriteTime > fileInfo1.LastWriteTime)
            fileInfo = fileInfo1;
        }
      }
      return fileInfo.FullName;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OpenLogger(string logName)
    {
      lock (this.lockObj)
      {
        // Only the first of several nested opens configures the logger; later opens just raise the
        // count.
        if (this.imageEnabled == 0U)
        {
          this.ReadLoggerXml();
          // The stamp is month_day_year_hour_minute_second in the invariant culture, so the file
          // name changes every second.
          if (this.loggerSettings.TimeStampedFileName)
            this.LogFilename = logName + "-" + DateTime.Now.ToString("MM_dd_yyyy_HH_mm_ss", (IFormatProvider) CultureInfo.InvariantCulture) + ".log";
          else
            this.LogFilename = logName + ".log";
          // Removes every managed trace listener process-wide, including any added elsewhere,
          // before the configured ones are added back.
          Trace.Listeners.Clear();
          if (this.loggerSettings.LogToFile)
          {
            // Only IOException is swallowed here; any other exception propagates out of the lock
            // before the count is raised.
            try
            {
              string path2 = Path.Combine(UpdateManagerConstants.SettingsFolder, this.LogFilename);
              this.fullLogName = path2;
              FileInfo fileInfo = new FileInfo(path2);
              if (!Directory.Exists(fileInfo.DirectoryName))
                Directory.CreateDirectory(fileInfo.DirectoryName);
              // Encryption and pruning run before the current log is rotated or recreated, and
              // EnableMessageTrace comes last so native tracing targets the prepared path.
              this.EnableLogEncryption();
              this.RemoveStaleLogs();
              // With Append off, an existing log is replaced by an empty file; otherwise the log
              // is kept and rotated only if it exceeds the size limit.
              if (fileInfo.Exists && !this.loggerSettings.Append)
              {
                fileInfo.Delete();
                // The log is recreated with modify access (no permission or ownership changes) for
                // Authenticated Users. This lets other accounts on the machine append to, rotate or
                // recreate the same file later.
                NTAccount account = new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, (SecurityIdentifier) null).Translate(typeof (NTAccount)) as NTAccount;
                FileSecurity fileSecurity = new FileSecurity();
                fileSecurity.AddAccessRule(new FileSystemAccessRule(account.Value, FileSystemRights.Modify, AccessControlType.Allow));
                File.Create(path2, 1, FileOptions.None, fileSecurity).Close();
              }
              else
                this.HandlLogFile(path2);
              // EnableLogEncryption loads the library only when a listed file exists, so it may
              // still be unloaded here; if loading fails again, EnableMessageTrace is skipped.
              if (IntPtr.Zero != Logger.hLibrary)
                DllImports.EnableMessageTrace(path2, false);
              else
              {
                Logger.LoadUnmanagedDllImports();
                if (IntPtr.Zero != Logger.hLibrary)
                  DllImports.EnableMessageTrace(path2, false);
              }
            }
            catch (IOException ex)
            {
            }
          }
          if (this.loggerSettings.LogToDebugger)
            Trace.Listeners.Add((TraceListener) new DefaultTraceListener());
          if (this.loggerSettings.LogToConsole)
            Trace.Listeners.Add((TraceListener) new ConsoleTraceListener());
          // The banner goes through the native LogTrace with the same value 3 that LogEntry passes
          // for every entry.
          DllImports.LogTrace("---------------------------------------------------------------------", 3);
          DllImports.LogTrace("---------------------------------------------------------------------", 3);
          DllImports.LogTrace("Logging started at " + (object) DateTime.Now, 3);
          DllImports.LogTrace("---------------------------------------------------------------------", 3);
          this.logOpened = true;
        }
        ++this.imageEnabled;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CloseLogger()
    {
      lock (this.lockObj)
      {
        // Calls must be paired with OpenLogger; the count is unsigned, so a close made at zero
        // wraps it to uint.MaxValue.
        --this.imageEnabled;
        if (0U < this.imageEnabled)
          return;
        this.logOpened = false;
        // Native tracing is disabled only when the last outstanding open is closed.
        DllImports.Disabletrace();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LogEntry(object sender, string message)
    {
      lock (this.lockObj)
      {
        // Each line holds the time as MM/dd/yy HH:mm:ss, a tab, the sender's type name (or Unkown
        // for a null sender), a tab and the message; it is written even when the logger was never
        // opened.
        DllImports.LogTrace(DateTime.Now.ToString("MM/dd/yy HH:mm:ss", (IFormatProvider) CultureInfo.InvariantCulture) + " \t " + (sender == null ? "Unkown" : sender.GetType().Name) + " \t " + message, 3);
        if (string.IsNullOrEmpty(this.fullLogName))
          return;
        // The size check runs after every entry, so the log rotates as soon as it passes 10 MB.
        this.HandlLogFile(this.fullLogName);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool TryLogEntry(object sender, string message)
    {
      lock (this.lockObj)
      {
        bool flag = false;
        // Before OpenLogger, or after the last CloseLogger, nothing is written and false is
        // returned.
        if (this.logOpened)
        {
          // Any exception from the native write or from rotation becomes false, so callers never
          // see it.
          try
          {
            this.LogEntry(sender, message);
            flag = true;
          }
          catch
          {
            flag = false;
          }
        }
        return flag;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Log(object sender, string message) => this.LogEntry(sender, message);

    /// <summary>
    /// Formats with the invariant culture; a format that does not match its arguments throws
    /// FormatException before anything is written.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Log(object sender, string format, params object[] arguments) => this.LogEntry(sender, string.Format((IFormatProvider) CultureInfo.InvariantCulture, format, arguments));

    /// <summary>
    /// Writes the exception's full ToString text, including the stack trace and inner exceptions; a
    /// null exception throws NullReferenceException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Log(object sender, Exception exception) => this.LogEntry(sender, exception.ToString());

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool TryLog(object sender, string message) => this.TryLogEntry(sender, message);

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool TryLog(object sender, string format, params object[] arguments) => this.TryLogEntry(sender, string.Format((IFormatProvider) CultureInfo.InvariantCulture, format, arguments));

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool TryLog(object sender, Exception exception) => this.TryLogEntry(sender, exception.ToString());
  }
}
